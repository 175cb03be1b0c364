using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NorriNor.Helpers;

namespace NorriNor.Models
{
    /// <summary>
    /// The user's contacts, for looking a number up and for searching. The saved contacts come
    /// from the server or the local copy (SetAllContact); the list on the main screen
    /// (SetDisplayContactItems) also counts, as it gains contacts added since. A number nobody
    /// saved is handed out as a contact of its own, named "unknown" and kept, so one number is one
    /// object.
    /// </summary>
    public class ContactPoolModel
    {
        private static readonly ContactPoolModel instance = new ContactPoolModel();

        private readonly object obj = new object();

        private List<ContactItemModel> allContacts = new List<ContactItemModel>();

        private ObservableCollection<ContactItemModel> displayContactItems;

        private readonly Dictionary<string, ContactItemModel> unknownContacts = new Dictionary<string, ContactItemModel>();

        public static ContactPoolModel GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 设置全部已保存的联系人
        /// </summary>
        public void SetAllContact(IEnumerable<ContactItemModel> contacts)
        {
            lock (obj)
            {
                allContacts = contacts.ToList();
                foreach (var contact in allContacts)
                {
                    contact.IsExistContactList = true;
                    contact.NameConferer = contact.Name;
                }
            }
        }

        /// <summary>
        /// 设置主界面显示的联系人列表
        /// </summary>
        public void SetDisplayContactItems(ObservableCollection<ContactItemModel> contactItems)
        {
            lock (obj)
            {
                displayContactItems = contactItems;
            }
        }

        /// <summary>
        /// 按号码查找联系人（忽略号码中的空格）；isCreate为true时，没有保存的号码也返回一个联系人
        /// </summary>
        public ContactItemModel GetContactByNumber(string number, bool isCreate = false)
        {
            string key = Trim(number);
            lock (obj)
            {
                var contact = SavedContacts().FirstOrDefault(c => Trim(c.MzNumber) == key);
                if (contact != null)
                {
                    contact.IsExistContactList = true;
                    if (string.IsNullOrEmpty(contact.NameConferer))
                        contact.NameConferer = contact.Name;
                    return contact;
                }
                if (!isCreate)
                    return null;
                if (!unknownContacts.TryGetValue(key, out contact))
                {
                    contact = new ContactItemModel(ResourceHelper.LoadLanFromKey("Common_Unknown"), number, false) { NameConferer = number };
                    unknownContacts.Add(key, contact);
                }
                return contact;
            }
        }

        /// <summary>
        /// 搜索联系人：名称或号码包含关键字的联系人放入result；关键字为空时为全部联系人
        /// </summary>
        public void Search(string keyword, ObservableCollection<ContactItemModel> result)
        {
            string key = Trim(keyword).ToUpper();
            List<ContactItemModel> found;
            lock (obj)
            {
                found = SavedContacts().Where(c => key.Length == 0
                    || (c.Name ?? string.Empty).ToUpper().Contains(key)
                    || Trim(c.MzNumber).Contains(key)).ToList();
            }
            result.Clear();
            foreach (var contact in found)
            {
                result.Add(contact);
            }
        }

        /// <summary>
        /// 删除已保存的联系人
        /// </summary>
        public void DeleteSavedContact(string number)
        {
            string key = Trim(number);
            lock (obj)
            {
                allContacts.RemoveAll(c => Trim(c.MzNumber) == key);
            }
        }

        /// <summary>
        /// 语言改变后更新未保存号码的名称
        /// </summary>
        public void UpdateLanguage()
        {
            lock (obj)
            {
                foreach (var contact in unknownContacts.Values)
                {
                    contact.Name = ResourceHelper.LoadLanFromKey("Common_Unknown");
                }
            }
        }

        /// <summary>
        /// 退出登录时清空
        /// </summary>
        public void Clear()
        {
            lock (obj)
            {
                allContacts = new List<ContactItemModel>();
                displayContactItems = null;
                unknownContacts.Clear();
            }
        }

        private IEnumerable<ContactItemModel> SavedContacts()
        {
            var display = displayContactItems == null ? Enumerable.Empty<ContactItemModel>() : displayContactItems.ToList();
            return allContacts.Concat(display.Where(c => !allContacts.Contains(c)));
        }

        private static string Trim(string number)
        {
            return (number ?? string.Empty).Replace(" ", "");
        }
    }
}
