// Stand-in for AForge.Video.DirectShow.dll (not served by any registry here): the devices of one
// category. A device stand-in: no DirectShow device is enumerated, so every category is empty and
// the program shows its no-camera state.
using System;
using System.Collections;
using System.Collections.Generic;

namespace AForge.Video.DirectShow
{
    public class FilterInfoCollection : IEnumerable<FilterInfo>
    {
        private readonly List<FilterInfo> filters = new List<FilterInfo>();

        public FilterInfoCollection(Guid category)
        {
        }

        public int Count
        {
            get { return filters.Count; }
        }

        public FilterInfo this[int index]
        {
            get { return filters[index]; }
        }

        public IEnumerator<FilterInfo> GetEnumerator()
        {
            return filters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
