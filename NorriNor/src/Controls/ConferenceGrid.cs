/*
 * Shows the members of a conference as a WPF grid whose bindable state lives in dependency
 * properties. IxvoVoConferenceChangedEvent handles member changes on the UI dispatcher. It takes
 * the list's first member as the maximized-window member, fills MemberCollection with the rest
 * ordered by JoinIdx, and marks the signed-in user's entry as IsSelf. The constructor subscribes
 * to room-info events from the shared aggregator. A right-click handler shows the grid's context
 * menu only to a host whose CurrentIdType is false.
 */
using MToolKit.MVVM.Framework;
using NorriNor.Models;
using NorriNor.Services;
using RendaLia.EventHandlers;
using RendaLia.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NorriNor.Helpers;
using MToolkit.Log;

namespace NorriNor.Controls
{
    /// <summary>
    /// ConferenceGrid.xaml 的交互逻辑
    /// </summary>
    public partial class ConferenceGrid : Grid
    {
        /// <summary>
        /// Backs CurRoomInfoModel as a plain CLR property, so assigning a new model raises no
        /// change notification from this control.
        /// </summary>
        private RoomInfoModel curRoomInfoModel = new RoomInfoModel();

        #region 构造函数，事件，委托等注册处

        /// <summary>
        /// 构造函数
        /// </summary>
        public ConferenceGrid()
        {
            this.InitializeComponent();

            // MemberCollection is registered without a default value, so it would read null until
            // a member list arrives. The IsSelf lookup in IxvoVoConferenceChangedEvent needs it
            // non-null even when the list is empty.
            MemberCollection = new ObservableCollection<ShowModel>();

            // The handler hangs on the aggregator's shared Instance, so it runs for every
            // CONF_RoomInfoEventArg published, and the delegate keeps this control referenced.
            EventAggregator<CONF_RoomInfoEventArg>.Instance.Event += CONF_RoomInfoEvent;
        }

        /// <summary>
        /// 事件处理
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void CONF_RoomInfoEvent(object arg1, CONF_RoomInfoEventArg arg2)
        {
            // Arguments without RoomInfo are ignored. Otherwise the work is marshalled
            // synchronously onto the UI thread, and the publisher waits until it finishes.
            if (arg2 != null && arg2.RoomInfo != null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                }));
            }
        }

        /// <summary>
        /// Assigning an empty string before the real number gives each Number setter a value that
        /// differs from the current one, so a setter that only notifies on change still notifies
        /// when the number is the same. CurMaxWinMemberInfoModel must be non-null here, while a
        /// null MemberCollection only skips the loop.
        /// </summary>
        private void ReSetModel(string number)
        {
            CurMaxWinMemberInfoModel.Number = "";
            CurMaxWinMemberInfoModel.Number = number;

            if (MemberCollection == null) return;

            foreach (var item in MemberCollection)
            {
                string num = item.Number;
                item.Number = "";
                item.Number = num;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 加入，离开会场，会场内成员状态改变
        /// </summary>
        /// <param name="memberList"></param>
        public void IxvoVoConferenceChangedEvent(List<ShowModel> memberList)
        {
            // Invoke is synchronous, so callers on any thread return only after the collection has
            // been replaced.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // A null or empty list leaves the maximized member and the collection as they
                    // are, and only the IsSelf marking below still runs.
                    if (memberList != null && memberList.Count > 0)
                    {
                        if (MemberCollection == null)
                        {
                            MemberCollection = new ObservableCollection<ShowModel>();
                        }

                        //只要会议发生变更都按序号升序进行重新显示
                        CurMaxWinMemberInfoModel = memberList[0];
                        // The first entry becomes the maximized member whatever its JoinIdx, and
                        // it is left out together with any entry sharing its Number and every
                        // 现场设备ID entry. For example, A(JoinIdx 3), B(1), C(2) with A first give
                        // maximized A and a collection of B then C. A new collection replaces the
                        // old one instead of being edited in place.
                        MemberCollection = memberList.
                                                   Where(x => x.Number != CurMaxWinMemberInfoModel.Number && x.IDType != IDTypeEnum.现场设备ID).
                                                   OrderBy(x => x.JoinIdx).
                                                   ToObservableCollection();
                    }

                    // The match is by Number against the signed-in account. Only the first match
                    // is marked, and IsSelf is never cleared here.
                    ShowModel showModel = MemberCollection.FirstOrDefault(x => x.Number == UserInfoDPLService.UserAccount.Number);

                    if (showModel != null)
                        showModel.IsSelf = true;
                }
                catch (Exception ex)
                {
                    // Only the stack trace is logged, not the message, and the exception does not
                    // reach the caller.
                    LogHelper.LogError("Conference Grid" + ex.StackTrace);
                }
            }));
        }
        #endregion

        #region 依赖属性集合

        /// <summary>
        /// 音频通话 当前状态
        /// </summary>
        public static readonly DependencyProperty IsAudioCallingProperty =
            DependencyProperty.Register("IsAudioCalling", typeof(Boolean), typeof(ConferenceGrid),
            new FrameworkPropertyMetadata(null));

        public bool IsAudioCalling
        {
            get
            {
                return (Boolean)GetValue(IsAudioCallingProperty);
            }
            set
            {
                SetValue(IsAudioCallingProperty, value);
            }
        }

        /// <summary>
        /// 是否隐藏窗体
        /// </summary>
        public static readonly DependencyProperty IsHideWinProperty =
            DependencyProperty.Register("IsHideWin", typeof(Boolean), typeof(ConferenceGrid),
            new FrameworkPropertyMetadata(null));
        public bool IsHideWin
        {
            get
            {
                return (Boolean)GetValue(IsHideWinProperty);
            }
            set
            {
                SetValue(IsHideWinProperty, value);
            }
        }

        /// <summary>
        /// 当前用户ID类型
        /// </summary>
        public static readonly DependencyProperty CurrentIdTypeProperty =
           DependencyProperty.Register("CurrentIdType", typeof(bool), typeof(ConferenceGrid));
        public bool CurrentIdType
        {
            get
            {
                return (bool)GetValue(CurrentIdTypeProperty);
            }
            set
            {
                SetValue(CurrentIdTypeProperty, value);
            }
        }

        /// <summary>
        /// 所有成员的数据模型
        /// </summary>
        public static readonly DependencyProperty MemberCollectionProperty =
            DependencyProperty.Register("MemberCollection", typeof(ObservableCollection<ShowModel>), typeof(ConferenceGrid),
            new FrameworkPropertyMetadata());
        public ObservableCollection<ShowModel> MemberCollection
        {
            get
            {
                return (ObservableCollection<ShowModel>)GetValue(MemberCollectionProperty);
            }
            set
            {
                SetValue(MemberCollectionProperty, value);
            }
        }

        /// <summary>
        /// 主持人权限
        /// </summary>
        public static readonly DependencyProperty IsHasManagerPowerProperty =
           DependencyProperty.Register("IsHasManagerPower", typeof(Boolean), typeof(ConferenceGrid),
           new FrameworkPropertyMetadata(null));
        public bool IsHasManagerPower
        {
            get
            {
                return (bool)GetValue(IsHasManagerPowerProperty);
            }
            set
            {
                SetValue(IsHasManagerPowerProperty, value);
            }
        }

        /// <summary>
        /// 当前最大化窗口的成员
        /// </summary>
        public static readonly DependencyProperty CurMaxWinMemberInfoModelProperty =
         DependencyProperty.Register("CurMaxWinMemberInfoModel", typeof(ShowModel), typeof(ConferenceGrid),
         new FrameworkPropertyMetadata(null));
        public ShowModel CurMaxWinMemberInfoModel
        {
            get
            {
                return (ShowModel)GetValue(CurMaxWinMemberInfoModelProperty);
            }
            set
            {
                SetValue(CurMaxWinMemberInfoModelProperty, value);
            }
        }

        /// <summary>
        /// 当前会场信息
        /// </summary>
        public RoomInfoModel CurRoomInfoModel
        {
            get { return curRoomInfoModel; }
            set { curRoomInfoModel = value; }
        }
        #endregion

        #region 私有方法

        private void MGrid_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Grid controlGrid = sender as Grid;
            ContextMenu contextMenu = controlGrid.ContextMenu;
            // The menu shows only when the user has host power and CurrentIdType is false. For
            // example, IsHasManagerPower true with CurrentIdType true collapses it. The sender
            // must be a Grid with a ContextMenu.
            if (!IsHasManagerPower || CurrentIdType)
                contextMenu.Visibility = System.Windows.Visibility.Collapsed;
            else
                contextMenu.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion
    }
}
