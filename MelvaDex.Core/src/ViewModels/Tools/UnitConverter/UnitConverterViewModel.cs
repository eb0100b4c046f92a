/*
 * Backs a unit converter with a numeric keypad. Key presses from Operations build the Input
 * string, and every change to Input, the category or either unit reruns the conversion into
 * Result. Categories and their unit lists come from the unit converter service. Choosing a
 * category reloads Units and resets source and target to the list's first two entries. Conversion
 * runs only when Input is a complete number in the current culture's format: it is parsed with
 * that culture and handed, with the unit values for the current category, to
 * UnitConverter.Convert. LoadUI sets the starting state, and Category stays null until it has run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MelvaDex.Core.Factories;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.UnitConverter;
using MelvaDex.Core.ViewItems.UnitConverter;
using MelvaDex.Core.ViewModels.Base;
using Xamarin.Essentials;

namespace MelvaDex.Core.ViewModels.Tools.UnitConverter
{
    public class UnitConverterViewModel : DorrerioBaseViewModel
    {
        #region ResourcePropertys

        /// <summary>
        /// Raw keypad text in current-culture format, where "0" stands for the starting state.
        /// </summary>
        private string input;
        private string result;

        private MvxObservableCollection<OperatorViewItem> operations;

        /// <summary>
        /// Null until LoadUI selects the first category; ConvertInputUnit reads its ResourceId.
        /// </summary>
        private UnitConverterViewItem category;
        private UnitConverterViewItem sourceUnit;
        private UnitConverterViewItem targetUnit;

        private MvxObservableCollection<UnitConverterViewItem> categories;
        private MvxObservableCollection<UnitConverterViewItem> units;

        private string categoriesTitle;
        private string sourceUnitTitle;
        private string targetUnitTitle;
        private string confirm;
        private string cancel;

        #endregion

        #region Serviceproperties

        private readonly IUnitConverterService? unitConverterService;
        private readonly IResourceService? resourceService;

        #endregion

        #region Properties

        /// <summary>
        /// Every assignment, including those from AppendInput and LoadUI, immediately reruns
        /// StartUnitConvert.
        /// </summary>
        public string Input
        {
            get => input;
            set
            {
                input = value;
                RaisePropertyChanged(() => Input);
                StartUnitConvert();
            }
        }

        public string Result
        {
            get => result;
            set
            {
                result = value;
                RaisePropertyChanged(() => Result);
            }
        }

        public MvxObservableCollection<OperatorViewItem> Operations
        {
            get => operations;
            set
            {
                operations = value;
                RaisePropertyChanged(() => Operations);
            }
        }

        public UnitConverterViewItem Category
        {
            get => category;
            set
            {
                category = value;
#pragma warning disable CS8625
                RaisePropertyChanged(() => Category);
#pragma warning restore CS8625
            }
        }

        public UnitConverterViewItem SourceUnit
        {
            get => sourceUnit;
            set
            {
                sourceUnit = value;
#pragma warning disable CS8625
                RaisePropertyChanged(() => SourceUnit);
#pragma warning restore CS8625
            }
        }

        public UnitConverterViewItem TargetUnit
        {
            get => targetUnit;
            set
            {
                targetUnit = value;
#pragma warning disable CS8625
                RaisePropertyChanged(() => TargetUnit);
#pragma warning restore CS8625
            }
        }

        public MvxObservableCollection<UnitConverterViewItem> Categories
        {
            get => categories;
            set
            {
                categories = value;
                RaisePropertyChanged(() => Categories);
            }
        }

        public MvxObservableCollection<UnitConverterViewItem> Units
        {
            get => units;
            set
            {
                units = value;
                RaisePropertyChanged(() => Units);
            }
        }

        public string CategoriesTitle
        {
            get => categoriesTitle;
            set
            {
                categoriesTitle = value;
                RaisePropertyChanged(() => CategoriesTitle);
            }
        }

        public string SourceUnitTitle
        {
            get => sourceUnitTitle;
            set
            {
                sourceUnitTitle = value;
                RaisePropertyChanged(() => SourceUnitTitle);
            }
        }

        public string TargetUnitTitle
        {
            get => targetUnitTitle;
            set
            {
                targetUnitTitle = value;
                RaisePropertyChanged(() => TargetUnitTitle);
            }
        }

        public string Confirm
        {
            get => confirm;
            set
            {
                confirm = value;
                RaisePropertyChanged(() => Confirm);
            }
        }

        public string Cancel
        {
            get => cancel;
            set
            {
                cancel = value;
                RaisePropertyChanged(() => Cancel);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each key press passes its OperatorViewItem, and a new command is built on every read of
        /// this property.
        /// </summary>
        public ICommand OperationSelected => new MvxCommand<OperatorViewItem>(AppendInput);

        public ICommand NavigateHomeSelected => new MvxCommand(NavigateToHome);

        #endregion

        #region Constructor

        public UnitConverterViewModel(IUnitConverterService unitConverterService, IResourceService resourceService)
        {
            this.unitConverterService = unitConverterService;
            this.resourceService = resourceService;
        }

        #endregion

        #region Initialize

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Units[0] and Units[1] become source and target, so every category's unit list needs at
        /// least two entries; a category with units A, B and C, for example, starts as A to B.
        /// </summary>
        public void SetCategory(UnitConverterViewItem category)
        {
            Category = category;
#pragma warning disable CS8602
            Units = unitConverterService.ReadCategoryUnits(category.ResourceId);
#pragma warning restore CS8602
            SourceUnit = Units[0];
            TargetUnit = Units[1];

            StartUnitConvert();
        }

        public void SetSourceUnit(UnitConverterViewItem sourceUnit)
        {
            SourceUnit = sourceUnit;
            StartUnitConvert();
        }

        public void SetTargetUnit(UnitConverterViewItem targetUnit)
        {
            TargetUnit = targetUnit;
            StartUnitConvert();
        }

        private void StartUnitConvert()
        {
            // Accepts digits with at most one separator (the keypad's, from CurrentCulture) before
            // them, e.g. "12,5" or ",5". A trailing separator such as "12," does not match, so
            // Result keeps its previous value until a digit follows.
            var regex = $@"^(\d*{Regex.Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)})?\d+$";
            // This check comes before the regex so the starting value yields "0" without touching
            // Category or the service, which is why LoadUI can set Input before any category
            // exists.
            if (Input.Equals("0"))
            {
                Result = "0";
                return;
            }

            // Input that does not match leaves Result unchanged.
            if (Regex.IsMatch(Input, regex))
                ConvertInputUnit();
        }

        private void ConvertInputUnit()
        {
            // Parsed with the current culture. The regex has already limited the text to digits
            // and one separator.
            var currentInput = double.Parse(Input);
#pragma warning disable CS8602
            // Both unit values are read for the current category, so Category, SourceUnit and
            // TargetUnit must all be set.
            var sourceUnitValue = unitConverterService.ReadUnitValue(Category.ResourceId, SourceUnit.ResourceId);
            var targetUnitValue = unitConverterService.ReadUnitValue(Category.ResourceId, TargetUnit.ResourceId);
#pragma warning restore CS8602

            // The category id is passed alongside the two unit values, and the returned string is
            // shown as it is.
            Result = UnitConverter.Convert(currentInput, Category.ResourceId, sourceUnitValue, targetUnitValue);
        }

        private void AppendInput(OperatorViewItem viewItem)
        {
            // A null key press is ignored.
            if (viewItem == null) return;
            // C resets Input to "0", which through the Input setter also sets Result to "0".
            if (viewItem.Title.Equals("C"))
            {
                Input = "0";
                return;
            }
            
            if (viewItem.Title.Equals(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
            {
                // A second separator is refused, so with a comma separator "1,5" stays "1,5";
                // otherwise "12" becomes "12," and Result waits for the next digit.
                if (Input.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal) != -1)
                    return;
                var newInput = new StringBuilder(Input);
                newInput.Append(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                Input = newInput.ToString();
                return;
            }

            // A lone "0" is replaced rather than extended, so pressing 7 on "0" gives "7" and not
            // "07"; "0," is kept because it is not exactly "0".
            if (Input.Equals("0"))
                Input = string.Empty;

            // Assigning through the Input property here triggers the conversion for the extended
            // number.
            var input = new StringBuilder(Input);
            input.Append(viewItem.Title);
            Input = input.ToString();
        }

        private void NavigateToHome()
        {
            ChangePresentation(new NavigateToHomeHint());
            NavigateTo<HomeViewModel>();
        }

        public override void LoadUI()
        {
            // Input is set before any category exists; the "0" shortcut in StartUnitConvert keeps
            // this from reaching Category.
            Input = "0";
            Result = "0";

#pragma warning disable CS8602
            Categories = unitConverterService.ReadCategories();
#pragma warning restore CS8602
            // Selecting the first category loads its units and converts the current "0", so the
            // service must return at least one category.
            SetCategory(Categories[0]);
#pragma warning disable CS8602
            Title = resourceService.GetText("unit_converter_title");
#pragma warning restore CS8602
#pragma warning disable CS8602
            CategoriesTitle = resourceService.GetText("categories");
#pragma warning restore CS8602
#pragma warning disable CS8602
            SourceUnitTitle = resourceService.GetText("source_unit");
#pragma warning restore CS8602
#pragma warning disable CS8602
            TargetUnitTitle = resourceService.GetText("target_unit");
#pragma warning restore CS8602
#pragma warning disable CS8602
            Cancel = resourceService.GetText("cancel");
#pragma warning restore CS8602
#pragma warning disable CS8602
            Confirm = resourceService.GetText("confirm");
#pragma warning restore CS8602

            // The key titles double as the text AppendInput appends; the last key uses the
            // culture's decimal separator so it matches both AppendInput's separator check and the
            // regex.
            Operations = new MvxObservableCollection<OperatorViewItem>
            {
                OperatorViewItemFactory.Create("7"),
                OperatorViewItemFactory.Create("8"),
                OperatorViewItemFactory.Create("9"),
                OperatorViewItemFactory.Create("4"),
                OperatorViewItemFactory.Create("5"),
                OperatorViewItemFactory.Create("6"),
                OperatorViewItemFactory.Create("1"),
                OperatorViewItemFactory.Create("2"),
                OperatorViewItemFactory.Create("3"),
                OperatorViewItemFactory.Create("C"),
                OperatorViewItemFactory.Create("0"),
                OperatorViewItemFactory.Create(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
            };
        }

        #endregion
    }
}
