/*
 * Holds a static mapping from IXVOVO_CALL_TYPE2 to CallRecordMethod: CALLING becomes Call_Out,
 * while INCOMING and every other value become Call_In.
 */
namespace NorriNor.Enums.MainView
{
    public class MainViewEnum
    {

        /// <summary>
        /// 转换CallType
        /// </summary>
        /// <param name="callType"></param>
        /// <returns></returns>
        public static CallRecordMethod ConvertToCallRecordType(IXVOVO_CALL_TYPE2 callType)
        {
            switch (callType)
            {
                case IXVOVO_CALL_TYPE2.CALLING:
                    return CallRecordMethod.Call_Out;
                case IXVOVO_CALL_TYPE2.INCOMING:
                    return CallRecordMethod.Call_In;
                default:
                    return CallRecordMethod.Call_In;
            }
        }
    }
}
