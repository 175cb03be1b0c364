/*
 * Three JSON shapes for enterprise membership: the join application sent, its reply, and the reply
 * to leaving, whose status is a bool while the apply reply's is a string.
 */
namespace NorriNor.Models
{
    public class ApplyJoinEnterpriseModel
    {
        public string orgCode { get; set; }
        public string auditNumber { get; set; }
        public string auditSource { get; set; }
        public string nickName { get; set; }

        public string bindInfo { get; set; }
    }

    public class RecvApplyResult
    {
        public string status { get; set; }
        public string msg { get; set; }
        public string data { get; set; }
    }

    public class RecvExitEnterpriseResult
    {
        public bool status { get; set; }
        public string msg { get; set; }
        public string data { get; set; }
    }
}
