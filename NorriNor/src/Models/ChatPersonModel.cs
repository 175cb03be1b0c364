/*
 * Bindable row for a person in a chat list, with a display title, a number and a checked state for
 * selection; each setter raises its change notification on every assignment.
 */
using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    public class ChatPersonModel : BaseViewModel
    {
        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// Backing field for Checked; the notification uses the public name Checked, not the field
        /// name.
        /// </summary>
        private bool checked2;
        public bool Checked
        {
            get { return checked2; }
            set
            {
                checked2 = value;
                RaisePropertyChanged("Checked");
            }
        }

        private string number;
        public string Number
        {
            get { return number; }
            set
            {
                number = value;
                RaisePropertyChanged("Number");
            }
        }
        /// <summary>
        /// The three BaseViewModel hooks here have empty bodies, so this model sets up no extra
        /// attributes, commands or language handling.
        /// </summary>
        protected override void InitializedAttribute()
        {
            
        }

        protected override void InitializedCommand()
        {
            
        }

        protected override void RegisterLanguageHandle()
        {
            
        }

    }
}
