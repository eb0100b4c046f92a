/*
 * Shows the list of notes and keeps it in step with the note service. LoadUI, run from Setup,
 * fills Notes from ReadAll and sets the page texts. Creating a note from the dialog adds its row,
 * stores the note and opens the note page. Deleting by row position removes the note from storage
 * and the row from the list. A messenger subscription refreshes the matching row whenever a
 * NoteModel update message arrives, such as after a rename on the note page, so returning from
 * that page needs no reload.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using System.Windows.Input;
using System.Linq;

using MelvaDex.Core.Services.Database;
using MelvaDex.Core.Services.Note;
using MelvaDex.Core.Services.Dialog;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Messages;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Core.ViewModels.Tools.Notes.Note;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Custom;
using ViewModels = MelvaDex.Core.ViewModels;
using Factories = MelvaDex.Core.Factories;

namespace MelvaDex.Core.ViewModels.Tools.Notes
{
    public class NotesViewModel : DorrerioBaseViewModel, IMvxViewModel<string>
    {
        private MvxObservableCollection<NoteViewItem> notes = new MvxObservableCollection<NoteViewItem>();
        
        public MvxObservableCollection<NoteViewItem> Notes
        {
            get => notes;
            set
            {
                notes = value;
                RaisePropertyChanged(() => Notes);
            }
        }

        private string deleteTitle;
        private string emptyTitle;
        private string emptyIconId;

        public string DeleteTitle
        {
            get => deleteTitle;
            set
            {
                deleteTitle = value;
                RaisePropertyChanged(() => DeleteTitle);
            }
        }

        public string EmptyTitle
        {
            get => emptyTitle;
            set
            {
                emptyTitle = value;
                RaisePropertyChanged(() => EmptyTitle);
            }
        }

        public string EmptyIconId
        {
            get => emptyIconId;
            set
            {
                emptyIconId = value;
                RaisePropertyChanged(() => EmptyIconId);
            }
        }

        /// <summary>
        /// Commands are rebuilt on every property read. NoteSelected passes the tapped row, and
        /// Navigate ignores a null row.
        /// </summary>
        public ICommand NoteSelected => new MvxCommand<NoteViewItem>(Navigate);
        public ICommand AddNoteSelected => new MvxCommand(ShowCreateNoteDialog);
        public ICommand NavigateHomeSelected => new MvxCommand(NavigateToHome);

        public NotesViewModel(INoteService noteService, IDialogService dialogService, IResourceService resourceService, IMvxMessenger messenger)
        {
            this.noteService = noteService;
            this.dialogService = dialogService;
            this.resourceService = resourceService;
            // The returned token is kept in a field because MvvmCross messenger subscriptions are
            // weak by default and end once the token is collected.
            updateToken = messenger.Subscribe<UpdateMessage<Models.NoteModel>>(NoteUpdated);
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        private void Navigate(NoteViewItem item)
        {
            if (item != null)
            {
                NavigateTo<Note.NoteViewModel, string>(item.Id);
            }
        }

        private void ShowCreateNoteDialog()
        {
            DialogBuilder<string> dialogBuilder = new DialogBuilder<string>
            {
                Title = resourceService.GetText("create_note_title"),
                PositiveButtonText = resourceService.GetText("create"),
                PositiveButtonAction = (title) => CreateNoteAndNavigate(title),
                NegativeButtonText = resourceService.GetText("cancel"),
                Hint = resourceService.GetText("note_title_hint")
            };
            dialogService.ShowTextInputDialog(dialogBuilder);
        }

        /// <summary>
        /// The row is added to Notes before the note is stored. Navigation passes the new model's
        /// Id, which NoteViewModel.Prepare uses to read the same note back.
        /// </summary>
        private void CreateNoteAndNavigate(string title)
        {
            Models.NoteModel model = Factories.NoteModelFactory.Create(title);
            NoteViewItem viewItem = Factories.NoteViewItemFactory.Create(model);
            Notes.Add(viewItem);
            noteService.Create(model);

            NavigateTo<NoteViewModel, string>(model.Id);
        }

        /// <summary>
        /// Runs for every NoteModel update message, such as a save or rename on the note page. The
        /// row with the same Id is refreshed in place instead of reloading the list. A list without
        /// that Id (such as one left earlier and not collected yet) has nothing to refresh.
        /// </summary>
        private void NoteUpdated(UpdateMessage<Models.NoteModel> message)
        {
            var item = Notes.FirstOrDefault(i => i.Id == message.Entity.Id);
            if (item != null)
            {
                Factories.NoteViewItemFactory.Update(item, message.Entity);
            }
        }

        /// <summary>
        /// position is an index into Notes as shown, e.g. 0 for the top row; an index outside the
        /// list throws ArgumentOutOfRangeException. The model is read again by that row's Id so the
        /// service deletes the stored note, and the row is removed after that.
        /// </summary>
        public void Delete(int position)
        {
            NoteViewItem noteToDelete = Notes[position];
            Models.NoteModel model = noteService.Read(noteToDelete.Id);
            noteService.Delete(model);
            Notes.Remove(noteToDelete);
        }

        /// <summary>
        /// The hint is sent first so the presenter handles it before HomeViewModel is shown.
        /// </summary>
        private void NavigateToHome()
        {
            ChangePresentation(new NavigateToHomeHint());
            NavigateTo<HomeViewModel>();
        }

        public override void LoadUI()
        {
            // Each note emitted by ReadAll is appended to Notes through the subscription, so rows
            // appear as the service delivers them.
            noteService.ReadAll().Subscribe(Notes.Add);
            Title = resourceService.GetText("notes_title");
            DeleteTitle = resourceService.GetText("delete");
            EmptyTitle = resourceService.GetText("empty_notes");
        }
        
        /// <summary>
        /// The parameter is an icon id shown with the empty-list text, and it is stored as given.
        /// </summary>
        public void Prepare(string parameter)
        {
            EmptyIconId = parameter;
        }

        #region Private fields

        private readonly INoteService noteService;
        private readonly IDialogService dialogService;
        private readonly IResourceService resourceService;
        private readonly MvxSubscriptionToken updateToken;

        #endregion
    }
}
