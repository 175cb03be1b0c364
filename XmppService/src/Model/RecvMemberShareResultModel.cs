/*
 * Holds a member-change notice: a reason, an action type and the affected participants, each given
 * by number and stType, with every value a string.
 */
namespace XmppService.Model
{
    class RecvMemberShareResultModel
    {

        public string chg_reason { get; set; }

        public string actType { get; set; }

        public Participants_Chg[] participants_chg { get; set; }

        public class Participants_Chg
        {
            public string number { get; set; }

            /// <summary>
            /// 订阅or发布:订阅:"-1",发布:如果srs,为
            /// </summary>
            public string stType { get; set; }
        }
    }
}
