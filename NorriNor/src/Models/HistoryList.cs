/*
 * Root object that XmlHelper reads and writes for the saved login history, wrapping the list of
 * entries.
 */
using System.Collections.Generic;
using System.Security.Authentication.ExtendedProtection;
using MToolkit.Log;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Models
{
    public class HistoryList
    {
        public List<HistoryLoginModel> LoginModellist { get; set; } 
    }
}
