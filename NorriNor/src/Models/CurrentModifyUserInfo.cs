/*
 * Holds a user's current number and name alongside the proposed new ones for an edit, plus an
 * integer Type.
 */
using System;

namespace NorriNor.Models
{
    public class CurrentModifyUserInfo
    {
        public string Number { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }

        public string NewNumber { get; set; }

        public string NewName { get; set; }

    }
}
