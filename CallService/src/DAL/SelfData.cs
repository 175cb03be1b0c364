/*
 * Holds one BaseUserinfoModel in SelfInfo, shared through the single Instance; it stays null until
 * assigned.
 */
using System;
using XmppService.Model;

namespace CallService.DAL
{
    internal class SelfData
    {
        public static readonly SelfData Instance = new Lazy<SelfData>(() => new SelfData()).Value;

        private SelfData()
        {

        }
        public BaseUserinfoModel SelfInfo { get; set; }
    }
}
