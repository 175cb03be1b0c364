/*
 * Holds the result of a single contact update: contact list version, contact type code, number and
 * success flag, all as strings. There is no parameterless constructor, so every instance gets all
 * four values. They come either from arguments or from the quoted values of "ContactVersion",
 * "MTALK_CONTACT_TYPE", "MzNumber" and "Success" in raw JSON text.
 */
namespace RendaLia.Models.Internal
{
    using System;
    using global::RendaLia.Services;
    internal class OnMessageCB_ContactUpdateSingleModel
    {
        public OnMessageCB_ContactUpdateSingleModel(string contactVersion, string mTALK_CONTACT_TYPE, string mzNumber, string success)
        {
            this.ContactVersion = contactVersion ?? throw new System.ArgumentNullException(nameof(contactVersion));
            this.MTALK_CONTACT_TYPE = mTALK_CONTACT_TYPE ?? throw new System.ArgumentNullException(nameof(mTALK_CONTACT_TYPE));
            this.MzNumber = mzNumber ?? throw new System.ArgumentNullException(nameof(mzNumber));
            this.Success = success ?? throw new System.ArgumentNullException(nameof(success));
        }

        public OnMessageCB_ContactUpdateSingleModel(string json)
        {
            int endIndex = 0;
            string contactVersion = SubStringService.SubString(json, @"""ContactVersion"":""", @"""", out endIndex);
            string mTALK_CONTACT_TYPE = SubStringService.SubString(json, @"""MTALK_CONTACT_TYPE"":""", @"""", out endIndex);
            string mzNumber = SubStringService.SubString(json, @"""MzNumber"":""", @"""", out endIndex);
            string success = SubStringService.SubString(json, @"""Success"":""", @"""", out endIndex);
            // A null lookup throws ArgumentNullException naming the field, but empty strings pass.
            // Success stays text and is not parsed, so callers must compare its value themselves.
            this.ContactVersion = contactVersion ?? throw new System.ArgumentNullException(nameof(contactVersion));
            this.MTALK_CONTACT_TYPE = mTALK_CONTACT_TYPE ?? throw new System.ArgumentNullException(nameof(mTALK_CONTACT_TYPE));
            this.MzNumber = mzNumber ?? throw new System.ArgumentNullException(nameof(mzNumber));
            this.Success = success ?? throw new System.ArgumentNullException(nameof(success));
        }

        public string ContactVersion { get; set; }
        public string MTALK_CONTACT_TYPE { get; set; }
        public string MzNumber { get; set; }
        public string Success { get; set; }
    }
}
