/*
 * Shows a single instruction: Prepare receives its URL and title, and Setup lets the base set a
 * localized title before LoadUI replaces it with the passed one.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Instructions
{
    // InstructionViewModel
    public class InstructionViewModel : DorrerioBaseViewModel, IMvxViewModel<InstructionParameter>
    {
        // Field
        private string url;
        private string title;
        public string Url { get => url; set { url = value; RaisePropertyChanged(() => Url); } }

        // Prepare Recieved Parameter
        public void Prepare(InstructionParameter parameter)
        {
            Url = parameter.Url;
            // Stored without notification; Title is set from this field only in LoadUI.
            title = parameter.Title;
        }

        // Life Cylce
        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        // Load UI
        public override void LoadUI()
        {
            Title = title;
        }
    }
}
