/*
 * Contact operation kinds: add 0, delete 1, update 2; ContactUpdateInfo.type carries one.
 */
namespace RendaLia.Enums
{
   public enum IXVOVO_CONTACT_TYPE
    {
        IXVOVO_CONTACT_ADD = 0,     //增加操作
        IXVOVO_CONTACT_DELETE,     //删除操作
        IXVOVO_CONTACT_UPDATE      //更新操作
    };
}
