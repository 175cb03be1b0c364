/*
 * Generic paging envelope holding page index, page size and several count fields, with the JSON
 * key datas deserialized into t, whose type the caller chooses.
 */
namespace IxbeTor.Models
{
    internal class GetResponePage<T>
    {
        public int pageIndex { get; set; }
        public int pageSize { get; set; }

        public int dataCount { get; set; }
        public int totalItemCount { get; set; }
        public int pageCount { get; set; }
        public int totalPageCount { get; set; }
        public int pageSizeCurr { get; set; }

        [Newtonsoft.Json.JsonProperty("datas")]
        public T t { get; set; }
    }
}
