/*
 * Keeps the conference members shown in the video frames in step with room member updates, and
 * splits them into pages. ShowModel copies a member's mute and join fields and adds a bindable
 * frame image. ShowModeManger holds all members in one static list and the current page's members
 * in another. UpdateAndAddMember syncs the full list and rebuilds the page only when members were
 * added or removed. CalPage fills the page and writes each shown member's Number onto the frame
 * model in the same slot, optionally pinning one member to slot 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using RendaLia.Helpers;
using RendaLia.Models;

namespace NorriNor.Models
{
    public class ShowModel : RoomMemberInfoModel
    {
        private ImageSource imageFrame;

        private int frameIndex;

        /// <summary>
        /// The setter raises ImageFrame change even when the same image is assigned again, so every
        /// new frame refreshes bindings.
        /// </summary>
        public ImageSource ImageFrame
        {
            get { return imageFrame; }
            set
            {
                imageFrame = value;
                RaisePropertyChanged("ImageFrame");
            }
        }
        /// <summary>
        /// Refreshes state fields in place but leaves Number and ImageFrame alone, since callers
        /// locate this model by Number.
        /// </summary>
        public void UpdateByMember(RoomMemberInfoModel roomMemberInfoModel)
        {
            this.IDType = roomMemberInfoModel.IDType;
            this.IsCloseMic = roomMemberInfoModel.IsCloseMic;
            this.IsCloseSpeaker = roomMemberInfoModel.IsCloseSpeaker;
            this.IsCloseVideo = roomMemberInfoModel.IsCloseVideo;
            this.JoinIdx = roomMemberInfoModel.JoinIdx;
            this.JoinState = roomMemberInfoModel.JoinState;
        }
        public static ShowModel AddbyMember(RoomMemberInfoModel roomMemberInfoModel)
        {
            ShowModel showModel = new ShowModel();
            showModel.Number = roomMemberInfoModel.Number;
            showModel.IDType = roomMemberInfoModel.IDType;
            showModel.IsCloseMic = roomMemberInfoModel.IsCloseMic;
            showModel.IsCloseSpeaker = roomMemberInfoModel.IsCloseSpeaker;
            showModel.IsCloseVideo = roomMemberInfoModel.IsCloseVideo;
            showModel.JoinIdx = roomMemberInfoModel.JoinIdx;
            showModel.JoinState = roomMemberInfoModel.JoinState;
            return showModel;
        }
        /// <summary>
        /// Unlike the instance overload, this also overwrites Number, so it can point an existing
        /// model at another member.
        /// </summary>
        public static void UpdateByMember(RoomMemberInfoModel roomMemberInfoModel, ShowModel newModel)
        {
            newModel.Number = roomMemberInfoModel.Number;
            newModel.IDType = roomMemberInfoModel.IDType;
            newModel.IsCloseMic = roomMemberInfoModel.IsCloseMic;
            newModel.IsCloseSpeaker = roomMemberInfoModel.IsCloseSpeaker;
            newModel.IsCloseVideo = roomMemberInfoModel.IsCloseVideo;
            newModel.JoinIdx = roomMemberInfoModel.JoinIdx;
            newModel.JoinState = roomMemberInfoModel.JoinState;
        }

        /// <summary>
        /// The copy refers to the same ImageFrame object instead of copying the image.
        /// </summary>
        public ShowModel Clone()
        {
            ShowModel showModel = new ShowModel()
            {
                Number = this.Number,
                IDType = this.IDType,
                IsCloseMic = this.IsCloseMic,
                IsCloseSpeaker = this.IsCloseSpeaker,
                IsCloseVideo = this.IsCloseVideo,
                JoinIdx = this.JoinIdx,
                JoinState = this.JoinState,
                ImageFrame = this.ImageFrame,
            };
            return showModel;
        }
    }

    public class ShowModeManger
    {
        private string MaxWinNumber = "";

        private int totalCount = 0;

        private int currentPage = 0;

        private int maxShow = 0;

        private static ShowModeManger instance = new ShowModeManger();

        public static ShowModeManger Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The page list holds the same ShowModel objects as AllMemberInfoList, so in-place updates
        /// reach the shown page without a rebuild.
        /// </summary>
        private static List<ShowModel> showMemberInfoList = new List<ShowModel>();

        private static List<ShowModel> ShowMemberInfoList
        {
            get { return ShowModeManger.showMemberInfoList; }
            set { ShowModeManger.showMemberInfoList = value; }
        }

        private static List<ShowModel> allMemberInfoList = new List<ShowModel>();

        private static List<ShowModel> AllMemberInfoList
        {
            get { return ShowModeManger.allMemberInfoList; }
            set { ShowModeManger.allMemberInfoList = value; }
        }

        public static List<ShowModel> GetShowModels()
        {
            return ShowMemberInfoList;
        }

        public void UpdateAndAddMember(List<RoomMemberInfoModel> roomMemberInfos)
        {
            // Nothing is tracked while there are no frame models to place members in.
            if (CONFFramModelManger.Instance.GetONFFrameModels().Count == 0)//会控窗口
            {
                return;
            }
            bool isChange = false;
            foreach (RoomMemberInfoModel roomMemberInfoModel in roomMemberInfos)
            {
                // Members are matched by Number. A MakePhone member is never added, and an
                // existing member that turns into MakePhone is removed along with its network
                // state entry.
                ShowModel oldShowModel = (from x in AllMemberInfoList where x.Number == roomMemberInfoModel.Number select x).FirstOrDefault();
                if (oldShowModel == null)
                {
                    if (roomMemberInfoModel.IDType != IDTypeEnum.MakePhone)
                    {
                        isChange = true;
                        AllMemberInfoList.Add(ShowModel.AddbyMember(roomMemberInfoModel));
                    }
                }
                else
                {
                    if (roomMemberInfoModel.IDType == IDTypeEnum.MakePhone)
                    {
                        isChange = true;
                        AllMemberInfoList.Remove(oldShowModel);
                        MemberNetStateManager.Instance.RemoveByNum(oldShowModel.Number);
                    }
                    else
                    {
                        // A plain state update does not set isChange, so the page is not rebuilt
                        // for it.
                        oldShowModel.UpdateByMember(roomMemberInfoModel);
                    }
                }
            }
            // Any tracked member missing from the incoming list counts as gone. Numbers are
            // collected first so that AllMemberInfoList is not changed while it is being
            // enumerated.
            List<string> needDelList = new List<string>();
            foreach (ShowModel showMember in AllMemberInfoList)
            {
                RoomMemberInfoModel roomMemberInfoModel = (from x in roomMemberInfos where x.Number == showMember.Number select x).FirstOrDefault();
                if (roomMemberInfoModel == null)
                {
                    needDelList.Add(showMember.Number);
                }
            }
            foreach (string num in needDelList)
            {
                ShowModel oldShowModel = (from x in AllMemberInfoList where x.Number == num select x).FirstOrDefault();
                if (oldShowModel != null)
                {
                    AllMemberInfoList.Remove(oldShowModel);
                    MemberNetStateManager.Instance.RemoveByNum(oldShowModel.Number);
                }
                isChange = true;
            }
            // Distinct drops entries that compare equal, and its result replaces the static list.
            AllMemberInfoList = AllMemberInfoList.Distinct().ToList();
            if (isChange)
                CalPage();
        }

        public void CalPageAgain()
        {
            currentPage = 0;
            CalPage();
        }

        /// <summary>
        /// Resets the page and empties the member list, but the shown list and frame numbers stay
        /// as they are until the next CalPage.
        /// </summary>
        public void ClearAllMember()
        {
            currentPage = 0;
            AllMemberInfoList.Clear();
        }

        private void CalPage()
        {
            ShowMemberInfoList.Clear();
            List<ShowModel> allMemberList = AllMemberInfoList;
            int index = 0;
            //会控的数量
            maxShow = CONFFramModelManger.Instance.Count();
            totalCount = CalPageNumber(maxShow, allMemberList.Count);
            // With a pinned member, slot 0 shows it and paging covers the others with one slot
            // fewer. Example: 4 frames and 9 members with the pinned one present gives 8 others,
            // maxShow 3 and totalCount ceil(8/3) = 3. If the pinned Number is not found, the first
            // member is pinned instead, while MaxWinNumber keeps its value.
            if (!string.IsNullOrEmpty(MaxWinNumber) && AllMemberInfoList.Count > 0)
            {
                allMemberList = (from x in AllMemberInfoList where x.Number != MaxWinNumber select x).ToList();
                var maxMode = (from x in AllMemberInfoList where x.Number == MaxWinNumber select x).FirstOrDefault();
                if (maxMode == null)
                {
                    maxMode = AllMemberInfoList[0];
                    allMemberList = (from x in AllMemberInfoList where x.Number != maxMode.Number select x).ToList();
                }
                maxShow--;
                totalCount = CalPageNumber(maxShow, allMemberList.Count);
                ShowMemberInfoList.Add(maxMode);
                CONFFramModelManger.Instance.GetONFFrameModels()[0].Number = maxMode.Number;
                index = 1;
            }
            // Steps back one page when the current page no longer exists. Example: members drop
            // from 7 to 6 with maxShow 3 while on page 2; totalCount becomes 2, so page 1 is
            // shown. The currentPage > 0 test keeps page 0 when there are no members and
            // totalCount is 0.
            if (currentPage == totalCount && currentPage > 0)
            {
                currentPage--;
            }

            // Fills slots from index onward with members currentPage*maxShow up to
            // currentPage*maxShow+maxShow-1. The loop stops at the first index past the list, so
            // the last page may be short.
            for (int i = currentPage * maxShow; i < currentPage * maxShow + maxShow; i++)
            {
                if (i < allMemberList.Count)
                {

                    ShowMemberInfoList.Add(allMemberList[i]);
                    CONFFramModelManger.Instance.GetONFFrameModels()[index].Number = allMemberList[i].Number;
                    index++;

                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Rounds up so that a partial page still counts: 7 members at 3 per page give 3 pages.
        /// </summary>
        private int CalPageNumber(int maxCount, int allMemberCount)
        {
            return (int)Math.Ceiling((double)allMemberCount / maxCount);
        }

        /// <summary>
        /// Returns -1 and changes nothing on the first page. Otherwise it moves back one page,
        /// rebuilds it and returns 0.
        /// </summary>
        public int PageUp(string maxWinNum, bool isConferen)
        {
            if (currentPage == 0)
            {
                return -1;
            }
            currentPage--;
            CalPage();
            return 0;
        }

        /// <summary>
        /// Returns -1 on the last page. Otherwise it moves forward one page, rebuilds it and
        /// returns 0.
        /// </summary>
        public int PageDown(string maxWinNum, bool isConferen)
        {
            if (currentPage == totalCount - 1)
            {
                return -1;
            }
            currentPage++;
            CalPage();
            return 0;
        }

        /// <summary>
        /// Only stores the Number; the pin takes effect on the next CalPage.
        /// </summary>
        internal void SetMaxWin(string number)
        {
            MaxWinNumber = number;
        }
    }
}
