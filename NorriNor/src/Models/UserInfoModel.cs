namespace NorriNor.Models
{
    /// <summary>
    /// The settings of one account on one server, kept in
    /// %AppData%\IxvoVoData\{number}\{server}\UserInfo.data (XmlHelper). The password is stored
    /// encrypted and decrypted on load (UserInfoDPLService).
    /// </summary>
    public class UserInfoModel
    {
        public string Number { get; set; }

        public string Password { get; set; }

        public string NickName { get; set; }

        /// <summary>
        /// 头像Id
        /// </summary>
        public string IconPath { get; set; }

        public string Mobile { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// 是否加入了企业
        /// </summary>
        public bool InCompany { get; set; }

        /// <summary>
        /// 联系人版本，与服务器不同时重新获取联系人
        /// </summary>
        public string ContactVer { get; set; }

        /// <summary>
        /// 会议中的昵称
        /// </summary>
        public string ConfNickName { get; set; }

        public string RoomName { get; set; }

        /// <summary>
        /// 入会密码
        /// </summary>
        public string JoinPwd { get; set; }

        /// <summary>
        /// 主持人密码
        /// </summary>
        public string HostPwd { get; set; }

        public bool IsNeedRoomPWD { get; set; }

        public bool IsStartVideo { get; set; }

        public bool IsUsePersonalNum { get; set; }

        public bool IsOpenAudioMicrophone { get; set; }

        public bool IsStartBySelf { get; set; }

        /// <summary>
        /// 关闭主界面时最小化到托盘
        /// </summary>
        public bool IsExitToTry { get; set; }

        public bool IsAutoLogin { get; set; }

        public bool IsRememberPassword { get; set; }

        /// <summary>
        /// 同步历史会议
        /// </summary>
        public bool SyncHistoryConference { get; set; }

        /// <summary>
        /// 回声消除方式
        /// </summary>
        public int AECIndex { get; set; }

        public int AudioMicrophoneIndex { get; set; }

        public string AudioMicrophoneName { get; set; }

        public int AudioSpeakerIndex { get; set; }

        public string AudioSpeakerName { get; set; }

        public string SelectedMicrophoneName { get; set; }

        public string SelectedSpeakerName { get; set; }

        /// <summary>
        /// 不跟随系统默认麦克风
        /// </summary>
        public bool IsNotChoiceDefaultMic { get; set; }

        /// <summary>
        /// 不跟随系统默认扬声器
        /// </summary>
        public bool IsNotChoiceDefaultSpeaker { get; set; }

        public bool IsMicNoiseCancellation { get; set; }

        public bool IsAutoAdjustMic { get; set; }

        public int VideoDeviceIndex { get; set; }

        public string VideoDeviceName { get; set; }

        public bool IsVideoMirror { get; set; }

        /// <summary>
        /// 正在添加、修改或删除的联系人，收到服务器的结果后使用
        /// </summary>
        public CurrentModifyUserInfo ModifyUserInfo { get; set; }
    }
}
