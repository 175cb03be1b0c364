/*
 * One saved login entry, tied to a server by ServerAddress; Password holds the value returned by
 * Md5Helper.Md5Encrypt, not the typed password.
 */
using System;
using System.Xml.Serialization;
using MToolkit.Log;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Models
{
    public class HistoryLoginModel
    {
        public string Number { get; set; }

        public string Password { get; set; }

        public string ServerAddress { get; set; }

        public string Mobile { get; set; }

        public string Email { get; set; }

        public LoginType Type { get; set; }

        public bool IsRememberPassword { get; set; }
    }
}
