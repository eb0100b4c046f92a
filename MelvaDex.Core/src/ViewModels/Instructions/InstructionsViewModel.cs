using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Extensions;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Instruction;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Instructions
{
    // InstructionsViewModel
    public class InstructionsViewModel : DorrerioBaseViewModel, IMvxViewModel<string>
    {
        // Field
        private string searchText;
        public string SearchText { get => searchText; set { searchText = value; RaisePropertyChanged(() => SearchText); } }

        private string searchHint;
        public string SearchHint { get => searchHint; set { searchHint = value; RaisePropertyChanged(() => SearchHint); } }

        private string emptyTitle;
        public string EmptyTitle { get => emptyTitle; set { emptyTitle = value; RaisePropertyChanged(() => EmptyTitle); } }

        private string emptyIconId;
        public string EmptyIconId { get => emptyIconId; set { emptyIconId = value; RaisePropertyChanged(() => EmptyIconId); } }

        MvxObservableCollection<InstructionViewItem> items = new MvxObservableCollection<InstructionViewItem>();
        public MvxObservableCollection<InstructionViewItem> Items
        {
            get { return items; }
            set { items = value; RaisePropertyChanged(() => Items); }
        }

        // Command
        public ICommand ItemSelectedCommand => new MvxCommand<InstructionViewItem>(Navigate);
        /// <summary>
        /// An empty text still goes through the search pipeline. After the pause the list is
        /// cleared, but no search runs.
        /// </summary>
        public ICommand ClearCommand => new MvxCommand(() => SearchText = "");

        // Service
        private readonly IResourceService resourceService;
        private readonly IInstructionService instructionService;

        public InstructionsViewModel(IResourceService resourceService, IInstructionService instructionService)
        {
            this.resourceService = resourceService;
            this.instructionService = instructionService;
        }

        public override void Setup()
        {
            base.Setup();

            // LoadUI runs after base.Setup, so its Title replaces the one base.Setup read.
            LoadUI();

            // FromEventPattern, If SearchText changes, it will be detected and action will be performed.
            // Where, Keeps only the changes of SearchText; later, only non-empty queries are searched.
            // Select, It is a projection. What change value is called.
            // Throttle: Controls when a value will be emitted.
            // Do: Performs a side effect for each item in the sequence.
            // DistinctUntilChanged : allows an item to be taken from the sequence if it is different from the previous one.
            Observable.FromEventPattern<PropertyChangedEventArgs>(this, "PropertyChanged")
                                              .Where(x => x.EventArgs.PropertyName == "SearchText")
                                              .Select(_ => SearchText.Trim()
                                              .Replace(Configuration.Space, Configuration.StarWithSpace))
                                              .Throttle(TimeSpan.FromMilliseconds(750))
                                              .ObserveOnMainThread()
                                              .DistinctUntilChanged().Do(Console.WriteLine).Select((query) =>
                                              {
                                                  // This runs for every distinct query, empty ones
                                                  // included, so old results are gone before new ones
                                                  // arrive. It runs on the main thread, as the list
                                                  // views read the collection there.
                                                  items.Clear();
                                                  // Throttle emits only after 750 ms without further
                                                  // typing. Typing "p", "pu", "pump" quickly gives one
                                                  // query, "pump". DistinctUntilChanged drops a query
                                                  // equal to the previous one, so the current results
                                                  // stay.
                                                  return query;
                                              })
                                              // Switch drops the results of a search once a newer query
                                              // comes, and a failed search gives no results but ends
                                              // nothing, so later typing still searches.
                                              .Where((query) => query.Length > 0).Select((query) => instructionService.FindInstruction(query)
                                                  .Catch(Observable.Empty<InstructionViewItem>()).ObserveOnMainThread()).Switch()
                                              .Subscribe(Items.Add, (Exception error) =>
                                              {
                                                  // Any other error ends the subscription, so this view
                                                  // model runs no further searches after it. The list is
                                                  // left empty.
                                                  Console.WriteLine(error.Message);
                                                  items.Clear();
                                              });
        }

        // Load UI
        public override void LoadUI()
        {
            Title = resourceService.GetText("instructions_title");
            EmptyTitle = resourceService.GetText("empty_instructions");
            SearchHint = resourceService.GetText("instructions_search_hint");
        }

        // Parameter
        private InstructionParameter CreateParameter(string url, string title)
        {
            return new InstructionParameter { Url = url, Title = title };
        }

        // Prepare recieve parameter
        public void Prepare(string parameter)
        {
            // The string is kept as the empty-state icon id. MvvmCross calls Prepare before the
            // view is created, so it is set before Setup.
            EmptyIconId = parameter;
        }

        // Navigate
        private void Navigate(InstructionViewItem item)
        {
            // Null selections are ignored.
            if (item != null)
            {
                NavigateTo<InstructionViewModel, InstructionParameter>(CreateParameter(item.Url, item.Title));
            }
        }
    }
}
