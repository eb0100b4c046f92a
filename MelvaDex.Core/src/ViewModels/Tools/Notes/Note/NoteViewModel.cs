/*
 * Edits one saved note. Prepare takes the note id, reads the stored model and copies its title and
 * content into bindable properties. Saving writes all three back through the note service and
 * closes the page. Renaming opens a text-input dialog whose positive action updates the title and
 * writes it straight away, keeping the page open.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

using MelvaDex.Core.Services.Note;
using MelvaDex.Core.Services.Dialog;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Core.Custom;
using Models = MelvaDex.Core.Models;

namespace MelvaDex.Core.ViewModels.Tools.Notes.Note
{
    public class NoteViewModel : BaseViewModel, IMvxViewModel<string>
    {
        private string id;
        private string noteTitle;
        private string content;

        public string Id
        {
            get => id;
            set
            {
                id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        public string NoteTitle
        {
            get => noteTitle;
            set
            {
                noteTitle = value;
                RaisePropertyChanged(() => NoteTitle);
            }
        }

        public string Content
        {
            get => content;
            set
            {
                content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        /// <summary>
        /// Each read of these properties builds a new MvxCommand; the commands hold no state of
        /// their own.
        /// </summary>
        public ICommand SaveSelected => new MvxCommand(SaveNote);
        public ICommand ChangeTitleSelected => new MvxCommand(ChangeTitle);
        
        public NoteViewModel(INoteService noteService, IDialogService dialogService, IResourceService resourceService)
        {
            this.noteService = noteService;
            this.dialogService = dialogService;
            this.resourceService = resourceService;
        }
        
        /// <summary>
        /// MvvmCross calls Prepare with the navigation parameter before the view appears, so the
        /// note is loaded before anything reads NoteTitle or Content. The lookup uses the id field
        /// just set through Id.
        /// </summary>
        public void Prepare(string parameter)
        {
            Id = parameter;
            Models.NoteModel model = noteService.Read(id);
            NoteTitle = model.Title;
            Content = model.Content;
        }

        private void SaveNote()
        {
            noteService.Update(Id, NoteTitle, Content);
            Close();
        }

        private void ChangeTitle()
        {
            DialogBuilder<string> dialogBuilder = new DialogBuilder<string>
            {
                Title = resourceService.GetText("rename_note"),
                PositiveButtonText = resourceService.GetText("rename"),
                PositiveButtonAction = (title) => UpdateNoteTitle(title),
                NegativeButtonText = resourceService.GetText("cancel"),
                Hint = resourceService.GetText("note_title_hint"),
                InitValue = NoteTitle
            };
            dialogService.ShowTextInputDialog(dialogBuilder);
        }

        /// <summary>
        /// Writes the current Content along with the new title, so any unsaved text edits are
        /// stored at rename as well.
        /// </summary>
        private void UpdateNoteTitle(string title)
        {
            NoteTitle = title;
            noteService.Update(Id, NoteTitle, Content);
        }


        #region Private fields

        private readonly INoteService noteService;
        private readonly IDialogService dialogService;
        private readonly IResourceService resourceService;

        #endregion
    }
}
