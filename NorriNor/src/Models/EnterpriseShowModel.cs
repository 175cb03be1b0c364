/*
 * Bindable node for showing enterprise contacts, used for both groups and people. Contacts holds
 * child nodes, so a whole tree can be built from this type alone. Avatar handling works like
 * ContactItemModel's: reading TaskValueForAvatarId while it is null and AvatarId is set starts a
 * download. A non-empty path is then stored later through the private setter, which raises a
 * change notification.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using NorriNor.Services;

namespace NorriNor.Models
{
    public class EnterpriseShowModel : ObservableObject
    {
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        private string number;
        public string Number
        {
            get { return number; }
            set
            {
                number = value;
                RaisePropertyChanged("Number");
            }
        }

        /// <summary>
        /// Starts as an empty collection, so a fresh node can take children without a null check;
        /// replacing it through the setter raises Contacts.
        /// </summary>
        private ObservableCollection<EnterpriseShowModel> contacts = new ObservableCollection<EnterpriseShowModel>();

        public ObservableCollection<EnterpriseShowModel> Contacts
        {
            get { return contacts; }
            set
            {
                contacts = value;
                RaisePropertyChanged("Contacts");
            }
        }

        private string id;
        public string Id
        {
            get { return id; }
            set
            {
                id = value;
                RaisePropertyChanged("Id");
            }
        }

        private string groupId;
        public string GroupId
        {
            get { return groupId; }
            set
            {
                groupId = value;
                RaisePropertyChanged("GroupId");
            }
        }

        private string avatarId;
        public string AvatarId
        {
            get { return avatarId; }
            set
            {
                // Only a real change clears the cached path, and the cleared value raises its own
                // notification, so bindings re-read and trigger a download for the new id.
                if (avatarId != value)
                {
                    avatarId = value;
                    RaisePropertyChanged("AvatarId");

                    TaskValueForAvatarId = null;
                }
            }
        }

        private string taskValueForAvatarId;
        /// <summary>
        /// Left out of XML output, so the local path is fetched again after the model is read back.
        /// </summary>
        [XmlIgnore]
        public string TaskValueForAvatarId
        {
            get
            {
                if (taskValueForAvatarId == null && !string.IsNullOrEmpty(AvatarId))
                {
                    LoadAvatarImageAsync();
                }
                return taskValueForAvatarId;
            }
            private set
            {
                taskValueForAvatarId = value;
                RaisePropertyChanged(nameof(TaskValueForAvatarId));
            }
        }

        /// <summary>
        /// The getter returns null at once and the path shows up later; a null or empty result
        /// leaves the field null, so a later read retries.
        /// </summary>
        private async void LoadAvatarImageAsync()
        {
            string imagePath = await DownloadAvatarService.DownloadImageAsync(AvatarId);
            if (!string.IsNullOrEmpty(imagePath))
                TaskValueForAvatarId = imagePath;
        }

        private bool isDevice;
        public bool IsDevice
        {
            get { return isDevice; }
            set
            {
                isDevice = value;
                RaisePropertyChanged("IsDevice");
            }
        }
    }
}
