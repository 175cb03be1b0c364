/*
 * Holds one call attempt in a CallRecordItemModel's CallTimeList; AddCallTime fills it with start
 * and end as "yyyy-MM-dd HH:mm:ss" text, the start's date and HH:mm, the formatted duration and
 * the call method. The properties raise no change notification, so later changes do not reach
 * bound views.
 */
using NorriNor.Enums.MainView;

namespace NorriNor.Models
{
    public class CallRecordTimeModel
    {
        public CallRecordTimeModel(string startTime, string endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }
        /// <summary>
        /// 标注是上午还是下午
        /// </summary>
        public int TimeType
        {
            get;
            set;
        }

        public CallRecordMethod CallMethod
        {
            get;
            set;
        }

        public string StartTime
        {
            get;
            set;
        }

        public string EndTime
        {
            get;
            set;
        }

        public string CallTime
        {
            get;
            set;
        }

        public string StartDate
        {
            get;
            set;
        }

        public string StartHour
        {
            get;
            set;
        }
    }
}
