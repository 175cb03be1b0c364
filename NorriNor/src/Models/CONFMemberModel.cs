/*
 * Holds the bindable state of one conference member: its identity, role flags and device switches.
 * Every setter stores the value and then raises PropertyChanged, even when the value has not
 * changed, so bound views refresh on each assignment.
 */
using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    public class CONFMemberModel : ObservableObject
    {
        private string number = "";
        public string Number
        {
            get => this.number;
            set
            {
                this.number = value;
                // The string passed must match the property name exactly or bindings miss the
                // update, so renaming a property means changing this string too.
                RaisePropertyChanged("Number");
            }
        }
        /// <summary>
        /// A new member starts with a fixed placeholder status text until a caller assigns a real
        /// one, while Number and IDType start empty rather than null.
        /// </summary>
        private string status = "加入中...";
        public string Status
        {
            get => this.status;
            set
            {
                this.status = value;
                RaisePropertyChanged("Status");
            }
        }

        private string iDType = "";
        public string IDType
        {
            get => this.iDType;
            set
            {
                this.iDType = value;
                RaisePropertyChanged("IDType");
            }
        }


        /// <summary>
        /// Starts at 0, and nothing here checks a range, so its meaning comes from whoever sets it.
        /// </summary>
        private int joinIDX = 0;
        public int JoinIDX
        {
            get => this.joinIDX;
            set
            {
                this.joinIDX = value;
                RaisePropertyChanged("JoinIDX");
            }
        }

        /// <summary>
        /// IsNative, IsCreator and IsHost are independent booleans, and nothing here keeps them
        /// consistent with each other.
        /// </summary>
        private bool isNative = false;
        public bool IsNative
        {
            get => this.isNative;
            set
            {
                this.isNative = value;
                RaisePropertyChanged("IsNative");
            }
        }

        private bool isCreator = false;
        public bool IsCreator
        {
            get => this.isCreator;
            set
            {
                this.isCreator = value;
                RaisePropertyChanged("IsCreator");
            }
        }

        private bool isHost = false;
        public bool IsHost
        {
            get => this.isHost;
            set
            {
                this.isHost = value;
                RaisePropertyChanged("IsHost");
            }
        }

        /// <summary>
        /// The three device flags all start off, so a new member shows speaker, microphone and
        /// camera disabled until told otherwise.
        /// </summary>
        private bool isSpeakerEnable = false;
        public bool IsSpeakerEnable
        {
            get => this.isSpeakerEnable;
            set
            {
                this.isSpeakerEnable = value;
                RaisePropertyChanged("IsSpeakerEnable");
            }
        }

        private bool isMicrophoneEnable = false;
        public bool IsMicrophoneEnable
        {
            get => this.isMicrophoneEnable;
            set
            {
                this.isMicrophoneEnable = value;
                RaisePropertyChanged("IsMicrophoneEnable");
            }
        }

        private bool isCameraEnable = false;
        public bool IsCameraEnable
        {
            get => this.isCameraEnable;
            set
            {
                this.isCameraEnable = value;
                RaisePropertyChanged("IsCameraEnable");
            }
        }
    }
}
