/*
 * Holds a call member's name and identifier strings plus an IsDevice flag. AvatorId keeps that
 * spelling, and the class has no logic.
 */
namespace NorriNor.Models.JsonModel.P2PCallMessage
{
    public class RecvCallMemberInfoModel
    {
        public string NickName {  get; set; }
        public string Number {  get; set; }
        public string AvatorId {  get; set; }
        public string Mobile {  get; set; }
        public string Sid {  get; set; }
        public bool IsDevice {  get; set; }
    }
}
