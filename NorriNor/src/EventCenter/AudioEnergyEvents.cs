/*
 * Converts a participant's reported audio level into meter values on that participant's video view
 * model entry. Any nonzero level is then passed on to the conference speaker handling.
 */
using CallService.EventArgs;
using System.Linq;
using NorriNor.Models.Conference;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;

namespace NorriNor.EventCenter
{
    public class AudioEnergyEvents
    {

        public static void UpdateAudioEnergy(object arg1, AudioEnergyEventArg args)
        {
            var member = ViewModelLocator.GetInstance().VideoVM.MemberShowInfo.FirstOrDefault(x => x.Number == args.Number);
            var liveVM = ViewModelLocator.GetInstance().VideoVM.MemberShowInfo.FirstOrDefault(x => x.Number == args.Number);
            if (member != null)
            {
                double level = args.Level;
                // Levels below 30 give 0, and anything above is scaled from the 30–100 band to
                // 0–13; for example, level 65 gives 35/70*13 = 6.5.
                double num = ((level >= 30.0) ? (level - 30.0) : 0.0) / 70.0 * 13.0;
                double num1 = ((level >= 30.0) ? (level - 30.0) : 0.0) / 70.0 * 11.0;
                member.AudioEnergy = num;
                if (liveVM != null)
                    liveVM.AudioEnergy = num1;
                // A level of 0 updates the meters but skips speaker notification.
                if (args.Level == 0)
                    return;
                ConferenceManageViewModelService.SpearkInfoInstance_Event(args.Level, args.Number);
            }
        }
    }
}
