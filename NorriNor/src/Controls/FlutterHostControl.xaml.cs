/*
 * Hosts a native window, given by its handle, inside a WPF control through Windows Forms interop,
 * and covers it with a black mask panel that a background task removes after half a second.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using FlutterSharp.Framework.Controls;

namespace NorriNor.Controls
{
    public partial class FlutterHostControl : UserControl
    {
        public FlutterHostControl(IntPtr flutterHwnd, int width, int height)
        {
            System.Windows.Forms.Panel panel;
            System.Windows.Forms.Panel maskPanel;
            var host = new WindowsFormsHost();
            Content = host;

            var renderControl = new HwndHostControl(flutterHwnd)
            {
                Width = width,
                Height = height,
                BackColor = Color.Black,
                Dock = System.Windows.Forms.DockStyle.Fill
            };

            panel = new System.Windows.Forms.Panel
            {
                BackColor = Color.Black,
                Width = width,
                Height = height
            };
            panel.Controls.Add(renderControl);

            maskPanel = new System.Windows.Forms.Panel
            {
                BackColor = Color.Black,
                Dock = System.Windows.Forms.DockStyle.Fill
            };
            panel.Controls.Add(maskPanel);
            // Because the mask is added after renderControl, it would sit beneath it in z-order;
            // BringToFront moves it on top so the render control stays hidden.
            maskPanel.BringToFront();
            host.Child = panel;

            _ = Task.Run(async () =>
            {
                await Task.Delay(500);
                // The delay runs on a thread-pool thread, so the removal is sent back to the UI
                // thread, where the panels can be changed.
                Dispatcher.Invoke(new Action(() =>
                {
                    panel.Controls.Remove(maskPanel);
                    maskPanel.Dispose();
                }));
            });
        }
    }
}
