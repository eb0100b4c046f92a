/*
 * Backs the calculator tool. Setup creates a Calculator from the preferences and resource
 * services, and then LoadUI sets the title and builds the keypad. Each keypad entry is a
 * CalculatorViewItem that the factory makes from one Calculator member. Selecting an entry passes
 * its Node to Calculator.Apply, and a separate command leaves the tool for the home screen.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Factories;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Tools.Calculator
{
    public class CalculatorViewModel : DorrerioBaseViewModel
    {
        private Calculator calculator;
        public Calculator Calculator
        {
            get => calculator;
            set
            {
                calculator = value;
                RaisePropertyChanged(() => Calculator);
            }
        }

        private MvxObservableCollection<CalculatorViewItem> operations;
        public MvxObservableCollection<CalculatorViewItem> Operations
        {
            get => operations;
            set
            {
                operations = value;
                RaisePropertyChanged(() => Operations);
            }
        }

        private readonly IResourceService resourceService;
        private readonly IPreferencesService preferencesService;

        /// <summary>
        /// A new command is built on each read of this property; its parameter is the selected
        /// CalculatorViewItem.
        /// </summary>
        public ICommand OperationSelected => new MvxCommand<CalculatorViewItem>(Calculate);

        public ICommand NavigateHomeSelected => new MvxCommand(NavigateToHome);

        public CalculatorViewModel(IResourceService resourceService, IPreferencesService preferencesService)
        {
            this.resourceService = resourceService;
            this.preferencesService = preferencesService;
        }

        public override void Setup()
        {
            base.Setup();
            // Each Setup creates a fresh Calculator, so any state held by an earlier instance is
            // dropped.
            Calculator = new Calculator(preferencesService, resourceService);
            LoadUI();
        }

        private void Calculate(CalculatorViewItem item)
        {
            // A null item is ignored; otherwise its Node is applied to the current calculator.
            if (item != null)
                calculator.Apply(item.Node);
        }

        private void NavigateToHome()
        {
            // The home hint goes to the presenter before the navigation request is made.
            ChangePresentation(new NavigateToHomeHint());
            NavigateTo<HomeViewModel>();
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("calculator_title");

            // Each call replaces Operations with a new collection of twenty entries. Read four at
            // a time, they give the keypad rows: clear, pi, percent, divide; 7, 8, 9, multiply; 4,
            // 5, 6, subtract; 1, 2, 3, add; back, 0, point, equal. The collection's order is the
            // order that bound views receive.
            Operations = new MvxObservableCollection<CalculatorViewItem>
            {
                CalculatorViewItemFactory.Create(Calculator.Clear),
                CalculatorViewItemFactory.Create(Calculator.Pi),
                CalculatorViewItemFactory.Create(Calculator.Percent),
                CalculatorViewItemFactory.Create(Calculator.Div),
                CalculatorViewItemFactory.Create(Calculator.Seven),
                CalculatorViewItemFactory.Create(Calculator.Eight),
                CalculatorViewItemFactory.Create(Calculator.Nine),
                CalculatorViewItemFactory.Create(Calculator.Mul),
                CalculatorViewItemFactory.Create(Calculator.Four),
                CalculatorViewItemFactory.Create(Calculator.Five),
                CalculatorViewItemFactory.Create(Calculator.Six),
                CalculatorViewItemFactory.Create(Calculator.Sub),
                CalculatorViewItemFactory.Create(Calculator.One),
                CalculatorViewItemFactory.Create(Calculator.Two),
                CalculatorViewItemFactory.Create(Calculator.Three),
                CalculatorViewItemFactory.Create(Calculator.Add),
                CalculatorViewItemFactory.Create(Calculator.Back),
                CalculatorViewItemFactory.Create(Calculator.Zero),
                CalculatorViewItemFactory.Create(Calculator.Point),
                CalculatorViewItemFactory.Create(Calculator.Equal),
            };
        }
    }
}
