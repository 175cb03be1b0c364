/*
 * Bindable contact entry with a name, number, auto-accept and device flags, and a lazily fetched
 * avatar image path. Reading TaskValueForAvatarId while it is null and AvatarId is set starts
 * LoadAvatarImageAsync, which awaits DownloadAvatarService.DownloadImageAsync and stores a
 * non-empty result through the private setter. That setter raises PropertyChanged so bindings read
 * the path again. Contactcollection nests the same type, letting one item act as a group of items.
 */
using System.Collections.ObjectModel;
using MToolKit.MVVM.Framework;
using System;
using System.Xml.Serialization;
using NorriNor.Services;

namespace NorriNor.Models
{
    public class ContactItemModel : ObservableObject
    {
        private string nameConferer;
        private string avatarId;
        private string taskValueForAvatarId;

        /// <summary>
        /// Assigns through the properties, so each value raises its own change notification during
        /// construction.
        /// </summary>
        public ContactItemModel(string name, string mzNumber, bool autoAccept)
        {
            Name = name;
            MzNumber = mzNumber;
            AutoAccept = autoAccept;
        }

        /// <summary>
        /// Leaves every field at its default: Name and MzNumber start empty, NameConferer and
        /// AvatarId start null.
        /// </summary>
        public ContactItemModel()
        {
        }

        private bool isDevice = false;
        public bool IsDevice
        {
            get
            {
                return isDevice;
            }
            set
            {
                isDevice = value;
                RaisePropertyChanged("IsDevice");
            }
        }

        private string name = "";
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string NameConferer
        {
            get
            {
                return nameConferer;
            }
            set
            {
                // Unlike the other setters, assigning the same value returns early and raises no
                // notification.
                if (nameConferer == value)
                    return;
                nameConferer = value;

                RaisePropertyChanged("NameConferer");
            }
        }

        private string mzNumber = "";
        public string MzNumber
        {
            get
            {
                return mzNumber;
            }
            set
            {
                mzNumber = value;
                RaisePropertyChanged("MzNumber");
            }
        }

        private bool autoAccept = false;
        public bool AutoAccept
        {
            get
            {

                return autoAccept;
            }
            set
            {
                autoAccept = value;
                RaisePropertyChanged("AutoAccept");
            }
        }

        private bool isExistContactList = false;

        public bool IsExistContactList
        {
            get
            {
                return isExistContactList;
            }
            set
            {
                isExistContactList = value;
                RaisePropertyChanged("IsExistContactList");
            }
        }

        public string AvatarId
        {
            get { return avatarId; }
            set
            {
                // Clearing TaskValueForAvatarId on a real change raises its notification, so a
                // bound image re-reads the getter and starts a download for the new id.
                if (avatarId != value)
                {
                    avatarId = value;
                    RaisePropertyChanged("AvatarId");

                    TaskValueForAvatarId = null;
                }
            }
        }

        /// <summary>
        /// XmlIgnore keeps this downloaded local path out of XML output, so only AvatarId is stored
        /// and the path is fetched again after loading.
        /// </summary>
        [XmlIgnore]
        public string TaskValueForAvatarId
        {
            get
            {
                // If the download yields null or empty, the field stays null and a later read
                // tries again.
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
        /// The getter has already returned null by the time this finishes; the path arrives later
        /// through the setter.
        /// </summary>
        private async void LoadAvatarImageAsync()
        {
            string imagePath = await DownloadAvatarService.DownloadImageAsync(AvatarId);
            if (!string.IsNullOrEmpty(imagePath))
                TaskValueForAvatarId = imagePath;
        }

        /// <summary>
        /// Plain auto-properties with no change notification, so bindings are not told when these
        /// are reassigned.
        /// </summary>
        public bool IsExplane { get; set; }

        public ObservableCollection<ContactItemModel> Contactcollection { get; set; }
    }
}
