/*
 * Backs a call record details window for one contact, exposing the contact, its call records, a
 * contact list and localized labels. CallCommand and EditContactCommand both check the network,
 * close the window passed as the command parameter, and then hand the contact's MzNumber to
 * MainViewModelService for a video call or a contact edit. Nothing happens if the network check
 * fails or the parameter is not a Window.
 */
using MToolKit.MVVM.Framework;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using NorriNor.Models;
using NorriNor.ViewModels.Services;
using RendaLia.Helpers;

namespace NorriNor.ViewModels
{
    public class CallRecordDetailsViewModel : BaseViewModel
    {

        private ContactItemModel currentContact;

        /// <summary>
        /// 当前联系人
        /// </summary>
        public ContactItemModel CurrentContact
        {
            get { return currentContact; }
            set
            {
                if (currentContact == value)
                    return;

                currentContact = value;
                RaisePropertyChanged("CurrentContact");
            }
        }

        private List<CallRecordTimeModel> callRecordTimeItems;

        /// <summary>
        /// 呼叫记录集合
        /// </summary>
        public List<CallRecordTimeModel> CallRecordTimeItems
        {
            get
            {
                return callRecordTimeItems;
            }
            set
            {
                // The list setters compare by reference, so adding items to the same list raises
                // no change; assign a new list to refresh the bindings.
                if (callRecordTimeItems == value)
                    return;

                callRecordTimeItems = value;
                RaisePropertyChanged("CallRecordTimeItems");
            }
        }

        private List<ContactItemModel> contactList;

        /// <summary>
        /// 联系人集合
        /// </summary>
        public List<ContactItemModel> ContactList
        {
            get { return contactList; }
            set
            {
                if (contactList == value)
                    return;

                contactList = value;
                RaisePropertyChanged("ContactList");
            }
        }

        private string editContactText;

        public string EditContactText
        {
            get { return editContactText; }
            set
            {
                if (editContactText == value)
                    return;

                editContactText = value;
                RaisePropertyChanged("EditContactText");
            }
        }

        private string callText;

        public string CallText
        {
            get { return callText; }
            set
            {
                if (callText == value)
                    return;

                callText = value;
                RaisePropertyChanged("CallText");
            }
        }

        private string callerText;

        public string CallerText
        {
            get { return callerText; }
            set
            {
                if (callerText == value)
                    return;

                callerText = value;
                RaisePropertyChanged("CallerText");
            }
        }

        private bool isConfererCallRecord;
        /// <summary>
        /// 是会议室记录
        /// </summary>
        public bool IsConfererCallRecord
        {
            get { return isConfererCallRecord; }
            set
            {
                if (isConfererCallRecord == value)
                    return;

                isConfererCallRecord = value;
                RaisePropertyChanged("IsConfererCallRecord");
            }
        }

        /// <summary>
        /// 联系人编辑命令
        /// </summary>
        public ICommand EditContactCommand { get; set; }

        /// <summary>
        /// 呼叫命令（视频呼叫）
        /// </summary>
        public ICommand CallCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            // Both commands expect an EventCommandParameter whose Parameter is the window to
            // close.
            EditContactCommand = new DelegateCommand<EventCommandParameter>(EditContact);
            CallCommand = new DelegateCommand<EventCommandParameter>(Call);
        }

        /// <summary>
        /// 进行视频通话 先关闭当前窗口
        /// </summary>
        private void Call(EventCommandParameter obj)
        {
            // The network check runs before the window is touched, so a failed check leaves the
            // window open.
            if (!MainViewModelService.CheckNetworkStatus())
                return;
            var win = obj.Parameter as Window;

            if (win == null)
                return;
            // The window closes before the call starts. CurrentContact must already be set,
            // because its MzNumber is read after the close.
            win.Close();
            //拨打视频电话
            MainViewModelService.VideoCall(CurrentContact.MzNumber);
        }

        private void EditContact(EventCommandParameter obj)
        {
            if (!MainViewModelService.CheckNetworkStatus())
                return;

            var win = obj.Parameter as Window;

            if (win == null)
                return;

            win.Close();
            // MzNumber is passed for both of the last two arguments.
            MainViewModelService.UpdateContact(CurrentContact.Name, CurrentContact.MzNumber, CurrentContact.MzNumber);
        }

        /// <summary>
        /// CallerText is set from a literal rather than the language package, so it does not change
        /// when the language does.
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            Title = LanguageHelper.CurrentPackage["Key_CallRecordDetails_Title"];
            CallText = LanguageHelper.CurrentPackage["Key_CallRecordDetails_Call"];
            EditContactText = LanguageHelper.CurrentPackage["Key_CallRecordDetails_EditContact"];
            CallerText = "通话方：";
        }
    }
}
