/*
 * Two exit actions for the conference exit dialog, differing only in calling DissolveConference or
 * LeaveConference. Both stop video drawing, close any share window, end the InkCanvasPaint process
 * and mark the room as closed by this user before calling the conference service. The dialog
 * result is set to true before the window closes, so the caller sees the choice. Cancel just
 * closes the dialog.
 */
using CallService;
using NorriNor.Helpers;
using NorriNor.Services;
using System.Windows;

namespace NorriNor.ViewModels.Services
{
    public class ConferenceExitViewModelService
    {

        public static void Dismis()
        {
            VideoDrawService.IsStopDrawing = true;
            if (WindowOprHelper.IsExist("ShareView")) WindowOprHelper.CloseWindow("ShareView");
            User32Helper.KillProcessByName("InkCanvasPaint");
            NorriNor.ViewModels.ViewModelLocator.GetInstance().VideoVM.IsSelfCloseRoom = true;
            ConferenceService.DissolveConference();
            WindowOprHelper.GetWindow("ConferencExitView").DialogResult = true;
            WindowOprHelper.CloseWindow("ConferencExitView");

        }
        public static void Cancel()
        {
            WindowOprHelper.CloseWindow("ConferencExitView");
        }
        public static void OutMeeting()
        {
            if (WindowOprHelper.IsExist("ShareView")) WindowOprHelper.CloseWindow("ShareView");
            VideoDrawService.IsStopDrawing = true;
            User32Helper.KillProcessByName("InkCanvasPaint");
            NorriNor.ViewModels.ViewModelLocator.GetInstance().VideoVM.IsSelfCloseRoom = true;
            ConferenceService.LeaveConference();
            WindowOprHelper.GetWindow("ConferencExitView").DialogResult = true;
            WindowOprHelper.CloseWindow("ConferencExitView");
        }
    }
}
