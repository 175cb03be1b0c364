/*
 * Builds the localized tip in the video view that says who is presenting or sharing, from two
 * bound values: the MeetingOperation and the participant collection. Presenter mode takes priority
 * over plain sharing. The text is the begin text, then the nickname, then an ending that depends
 * on which mode applies. An empty string means no tip.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using NorriNor.Enums;
using NorriNor.Extensions;
using NorriNor.Helpers;
using NorriNor.Models.Conference;
using NorriNor.Services;

namespace NorriNor.Converters
{
    class OnlyShareTipConvert : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // If either binding is still unset, there is no tip yet.
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
                return string.Empty;
            string begin = ResourceHelper.LoadLanFromKey("VideoView_CurrentlyBegin");
            string endName = ResourceHelper.LoadLanFromKey("VideoView_CurrentlySharingEnd");
            string endIdentity = ResourceHelper.LoadLanFromKey("VideoView_CurrentlyPresenterEnd");
            // Values of any other types also give no tip.
            if (values[0] is MeetingOperation operation && values[1] is SynchronizedObservableCollection<MemberInfoModel> participats)
            {
                if (operation.HasSpeaker)
                {
                    // The current user, looked up through UserInfoDPLService, gets no tip about
                    // themselves.
                    if (operation.IsSpeaker(UserInfoDPLService.UserAccount.Number))
                        return string.Empty;
                    var membertInfo = participats?.FirstOrDefault(x => x.Number == operation.SpeakerUserId);
                    // A presenter who is missing from the participant list still gets a tip
                    // without a name: the begin text followed directly by the presenter ending.
                    if (membertInfo == null) return begin + endIdentity;
                    return begin + membertInfo.NickName + endIdentity;
                }
                else
                {
                    // Without a presenter, sharing is credited to OperatorUserId and uses the
                    // sharing ending. With neither presenter nor sharing, there is no tip.
                    if (operation.IsSharing)
                    {
                        var membertInfo = participats?.FirstOrDefault(x => x.Number == operation.OperatorUserId);
                        if (membertInfo == null) return begin + endName;
                        return begin + membertInfo.NickName + endName;
                    }
                }
                return string.Empty;
            }
            else
                return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


    }
}
