/*
 * One contact entry: name, number and auto-accept flag, all kept as strings. The JSON constructor
 * reads the quoted values of "Name", "MzNumber" and "AutoAccept" from one "{...}" chunk cut out by
 * OnMessageCB_ContactBatchModel. ToString prints the three fields on separate lines.
 */
namespace RendaLia.Models.Internal
{
    using System;
    using global::RendaLia.Services;
    internal class OnMessageCB_ContactInfoModel
    {
        /// <summary>
        /// Defaults to empty strings, so an instance from the parameterless constructor prints and
        /// copies without nulls.
        /// </summary>
        public string Name { get; set; } = "";
        public string MzNumber { get; set; } = "";
        public string AutoAccept { get; set; } = "";

        public OnMessageCB_ContactInfoModel() { }

        public OnMessageCB_ContactInfoModel(string name, string mzNumber, string autoAccept)
        {
            this.Name = name ?? throw new System.ArgumentNullException(nameof(name));
            this.MzNumber = mzNumber ?? throw new System.ArgumentNullException(nameof(mzNumber));
            this.AutoAccept = autoAccept ?? throw new System.ArgumentNullException(nameof(autoAccept));
        }

        public OnMessageCB_ContactInfoModel(string json)
        {
            int endIndex = 0;
            string name = SubStringService.SubString(json, @"""Name"":""", @"""", out endIndex);
            string mzNumber = SubStringService.SubString(json, @"""MzNumber"":""", @"""", out endIndex);
            string autoAccept = SubStringService.SubString(json, @"""AutoAccept"":""", @"""", out endIndex);

            // Throws ArgumentNullException only when a lookup yields null; an empty value is
            // stored as it is.
            this.Name = name ?? throw new System.ArgumentNullException(nameof(name));
            this.MzNumber = mzNumber ?? throw new System.ArgumentNullException(nameof(mzNumber));
            this.AutoAccept = autoAccept ?? throw new System.ArgumentNullException(nameof(autoAccept));
        }

        public override string ToString()
        {
            string msg = "";
            msg += "Name: " + this.Name + Environment.NewLine;
            msg += "MzNumber: " + this.MzNumber + Environment.NewLine;
            msg += "AutoAccept: " + this.AutoAccept + Environment.NewLine;

            return msg;
        }
    }
}
