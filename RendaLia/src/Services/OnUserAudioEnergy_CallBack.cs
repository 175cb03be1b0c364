/*
 * Parses an audio-energy string into per-member levels and publishes one CONF_SpearkInfoEventArg
 * per entry on a background thread; null or empty input returns before any thread is started.
 */
using System;
using System.Linq;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using Newtonsoft.Json;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System.Threading;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnUserAudioEnergy_CallBack
    {
        public static OnUserAudioEnergy UserAudioEnergy = (string energy) =>
        {
            if (string.IsNullOrEmpty(energy))
                return;
            Thread t = new Thread(() =>
            {
                // Entries are separated by ';' and each has the form number:value; for example
                // "1001:35;1002:x;" publishes 1001 with 35 and 1002 with 0, and the empty trailing
                // entry is skipped.
                string[] items = energy.Split(';');
                for (int i = 0; i < items.Count(); i++)
                {
                    if (string.IsNullOrEmpty(items[i])) continue;
                    string[] param = items[i].Split(':');
                    short val = 0;
                    // A non-numeric value, or one outside the short range, is published as 0.
                    if (!Int16.TryParse(param[1], out val))
                    {
                        val = 0;
                    }
                    EventAggregator<CONF_SpearkInfoEventArg>.Instance.Publish(null,
                        new CONF_SpearkInfoEventArg() { Number = param[0], Value = val});
                }
            });
            t.Start();
        };
    }
}
