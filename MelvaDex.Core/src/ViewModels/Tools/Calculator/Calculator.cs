/*
 * Runs a keypad calculator. Each key is a Node token, and Apply sends a pressed token to a handler
 * that edits the Input token list. Most handlers then call Calculate to show a live answer in
 * Result. Calculate joins the tokens' Value strings into one expression, turns commas into dots
 * and evaluates it with DataTable.Compute. It shows "err" when Compute throws, or a localized
 * message when a divide is followed by Zero. Equal swaps the whole Input for a single Number
 * holding the answer and sets inputIsResult, so the next digit or separator starts a new
 * expression while a sign or operator continues from the answer.
 */
using System.Data;
using System.Globalization;
using System.Linq;
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Preferences;

namespace MelvaDex.Core.ViewModels.Tools.Calculator
{
    public class Calculator : MvxNotifyPropertyChanged
    {
        public readonly Number Nine = new Number("9");
        public readonly Number Eight = new Number("8");
        public readonly Number Seven = new Number("7");
        public readonly Number Six = new Number("6");
        public readonly Number Five = new Number("5");
        public readonly Number Four = new Number("4");
        public readonly Number Three = new Number("3");
        public readonly Number Two = new Number("2");
        public readonly Number One = new Number("1");
        public readonly Number Zero = new Number("0");
        /// <summary>
        /// Pi's Value uses a comma as its decimal mark, and Calculate replaces every comma with a
        /// dot before evaluating, so it reaches Compute as a dot number.
        /// </summary>
        public readonly Pi Pi = new Pi("3,14159265359");
        public readonly Add Add = new Add();
        public readonly Sub Sub = new Sub();
        public readonly Mul Mul = new Mul();
        public readonly Div Div = new Div();
        /// <summary>
        /// Built in the constructor from the chosen culture, so its Symbol and Value are that
        /// culture's decimal separator, such as "," for de-DE or "." for en-US.
        /// </summary>
        public readonly Point Point;
        public readonly Percent Percent = new Percent();
        public readonly Clear Clear = new Clear();
        public readonly Back Back = new Back();
        public readonly Equal Equal = new Equal();

        /// <summary>
        /// Used only as an expression evaluator through Compute, and reused for every calculation;
        /// no rows or columns are ever added.
        /// </summary>
        private readonly DataTable table = new DataTable();
        private readonly IResourceService resourceService;

        private MvxObservableCollection<Node> input = new MvxObservableCollection<Node>();
        private string result = string.Empty;
        private MvxInteraction insertInteraction = new MvxInteraction();
        private MvxInteraction removedInteraction = new MvxInteraction();
        /// <summary>
        /// True only between Equal and the next key. AppendNumber and AppendPoint use it to discard
        /// the shown answer, while the sign, operator, back, clear and percent handlers just reset
        /// it.
        /// </summary>
        private bool inputIsResult;

        public Calculator(IPreferencesService preferencesService, IResourceService resourceService)
        {
            this.resourceService = resourceService;
            // The culture name is built as language-country from the saved preferences, e.g. "de"
            // and "DE" give "de-DE"; GetCultureInfo throws CultureNotFoundException if that pair
            // names no known culture.
            string decimalSeparator = CultureInfo.GetCultureInfo($"{preferencesService.GetSelectedLanguagePref()}-{preferencesService.GetSelectedCountryPref()}").NumberFormat.NumberDecimalSeparator;
            Point = new Point(decimalSeparator);
            // Input starts as the lone Zero token, which AppendNumber treats as a placeholder to
            // replace instead of merging into.
            Input.Add(Zero);
            Result = "0";
        }

        public MvxObservableCollection<Node> Input
        {
            get => input;
            set
            {
                input = value;
                RaisePropertyChanged(() => Input);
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

        public IMvxInteraction InsertInteraction => insertInteraction;
        public IMvxInteraction RemovedInteraction => removedInteraction;

        /// <summary>
        /// Returns to the start state of a lone Zero in Input and "0" in Result, so handlers that
        /// read Input.Last() still find a token.
        /// </summary>
        public void ClearAll()
        {
            Input.Clear();
            Input.Add(Zero);
            ResetResult();
            RaisePropertyChanged(() => Input);
        }

        private void ResetResult()
        {
            Result = "0";
            RaisePropertyChanged(() => Result);
        }

        private void RemoveLast()
        {
            Input.RemoveAt(Input.Count - 1);
            RaisePropertyChanged(() => Input);
        }

        /// <summary>
        /// Unlike AppendBack, this drops the whole last token and does not put Zero back when Input
        /// becomes empty.
        /// </summary>
        public void Delete()
        {
            RemoveLast();
            Calculate();
        }

        /// <summary>
        /// Evaluates only when the last token is a Number or Percent with a non-empty Value. A
        /// trailing sign or operator, as in "5+", resets Result to "0" instead of evaluating a
        /// half-written expression. The divide check comes first, so "8/0" shows the localized
        /// message rather than anything from Compute.
        /// </summary>
        private void Calculate()
        {
            if (DivideByZero())
            {
                Result = resourceService.GetText("no_zero_dividing");
                return;
            }

            if (Input.Count > 0 && !string.IsNullOrEmpty(Input.Last().Value) && !(Input.Last() is Operator))
            {
                if (Input.Last() is Number || Input.Last() is Percent)
                {
                    // Example in a comma culture: tokens 12, Mul and 3,5 join to "12*3,5", which
                    // becomes "12*3.5". A percent contributes "/100", so 50 followed by % gives
                    // "50/100", which evaluates to 0.5.
                    var inputValue = string.Join("", Input.Select(op => op.Value)).Replace(",", ".");
                    try
                    {
                        object computeResult = table.Compute(inputValue, null);
                        Result = computeResult.ToString();
                    }
                    catch
                    {
                        // Any exception from Compute shows the fixed text "err", which AppendEqual
                        // then refuses to commit.
                        Result = "err";
                    }
                    RaisePropertyChanged(() => Input);
                    return;
                }
            }
            ResetResult();
        }

        /// <summary>
        /// Scans every adjacent pair of tokens, so a Div followed by a token with Zero's Symbol is
        /// caught anywhere in the expression, not only at its end.
        /// </summary>
        private bool DivideByZero()
        {
            for (int i = 0; i < Input.Count - 1; i++)
            {
                if (Input[i].Symbol.Equals(Div.Symbol) && Input[i + 1].Symbol.Equals(Zero.Symbol))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Branch order matters. Point, Back, Clear and Equal all derive from Operator, so they
        /// must be tested before the general Operator branch, which among the types here is left
        /// with Mul and Div. Add and Sub are caught earlier as ISign operators, and Pi is caught
        /// first as a Number.
        /// </summary>
        public void Apply(Node node)
        {
            if (node is Number number)
            {
                AppendNumber(number);
            }
            else if (node is Operator sign && node is ISign)
            {
                AppendSign(sign);
            }
            else if (node is Point point)
            {
                AppendPoint(point);
            }
            else if (node is Back back)
            {
                AppendBack(back);
            }
            else if (node is Clear clear)
            {
                AppendClear(clear);
            }
            else if (node is Equal equal)
            {
                AppendEqual(equal);
            }
            else if (node is Operator op)
            {
                AppendOperator(op);
            }
            else if (node is Percent percent)
            {
                AppendPercent(percent);
            }
            RaisePropertyChanged(() => Input);
        }

        private void AppendNumber(Number number)
        {
            // Digits are accepted only while the last token's Value is at most 11 characters long,
            // or when they start a new input after a result.
            if (inputIsResult || Input.Last().Value.Length <= 11)
            {
                // A lone Zero is the placeholder, so pressing 5 on "0" leaves the single token 5
                // rather than merging it with the zero, and pressing 0 on it just puts Zero back.
                if (Input.Count == 1 && Input.Contains(Zero))
                {
                    Input.Clear();
                }

                // After Equal the shown answer is dropped and the digit starts a new expression.
                if (inputIsResult)
                {
                    Input.Clear();
                    inputIsResult = false;
                }

                if (Input.Count > 0)
                {
                    // No digit may follow a percent, so "50%" cannot become "50%3".
                    if (Input.Last() is Percent)
                    {
                        return;
                    }
                    if (Input.Last() is Number previousNumber)
                    {
                        // Pi never merges with digits on either side, so pressing Pi after 2, or 2
                        // after Pi, is ignored.
                        if (number == Pi || previousNumber == Pi)
                        {
                            return;
                        }

                        // The merged token replaces the previous one, so each number stays a
                        // single token whose Value length the check above limits.
                        number = previousNumber.Merge(number);
                        Input.RemoveAt(Input.Count - 1);
                    }
                }
                Input.Add(number);
                foreach (Node node in Input)
                {
                    System.Console.WriteLine($"{node}: {node.Value}");
                }
                Calculate();
            }
        }

        /// <summary>
        /// Acts only when the last token is a Number; a separator after an operator or percent is
        /// ignored. After Equal it restarts from Zero merged with the separator, so the answer is
        /// replaced rather than extended. No Calculate follows, so Result keeps its value.
        /// </summary>
        private void AppendPoint(Point point)
        {
            if (Input.Count > 0)
            {
                if (Input.Last() is Number lastNumber)
                {
                    if (inputIsResult)
                    {
                        Input.Clear();
                        inputIsResult = false;
                        lastNumber = Zero;
                    }

                    // A number may contain only one separator, and Pi takes none. The press is
                    // ignored if the last number already has one.
                    if (!(lastNumber is Pi) && !lastNumber.Value.Contains(point.Value))
                    {
                        Number newNum = lastNumber.Merge(point);
                        Input.Remove(lastNumber);
                        Input.Add(newNum);
                    }
                }
            }
        }

        /// <summary>
        /// A trailing Number is replaced by its RemoveLast result, which is dropped when its Value
        /// is null or empty; any other trailing token is removed whole. Calculate runs before Zero
        /// is put back, so emptying Input resets Result to "0" and then leaves the Zero
        /// placeholder.
        /// </summary>
        private void AppendBack(Back back)
        {
            inputIsResult = false;
            if (Input.Count > 0)
            {
                if (Input.Last() is Number lastNumber)
                {
                    if (lastNumber == null || string.IsNullOrEmpty(lastNumber.Value))
                    {
                        Input.RemoveAt(Input.Count - 1);
                    }
                    else
                    {
                        Input.RemoveAt(Input.Count - 1);
                        Number newNum = lastNumber.RemoveLast();
                        if (newNum != null && !string.IsNullOrEmpty(newNum.Value))
                        {
                            Input.Add(newNum);
                        }
                    }
                }
                else
                {
                    Input.RemoveAt(Input.Count - 1);
                }
                Calculate();
            }
            if (Input.Count == 0)
            {
                Input.Add(Zero);
            }
        }

        private void AppendClear(Clear clear)
        {
            inputIsResult = false;
            ClearAll();
        }

        /// <summary>
        /// Does nothing while Result shows "err" or the divide-by-zero text, or when Input ends in
        /// a sign or operator. Otherwise the answer becomes the only token, e.g. "2+3" becomes a
        /// single Number "5", and Result falls back to "0" until the next key.
        /// </summary>
        private void AppendEqual(Equal equal)
        {
            if (!Result.Equals("err") && !Result.Equals(resourceService.GetText("no_zero_dividing")))
            {
                if (Input.Count > 0 && (Input.Last() is Number || Input.Last() is Percent))
                {
                    Calculate();
                    Input.Clear();
                    Input.Add(new Number(Result));
                    inputIsResult = true;
                    ResetResult();
                }
            }
        }


        /// <summary>
        /// A sign may follow another sign once, e.g. 5, then -, then - gives "5--". When Input
        /// holds more than two tokens and ends in two signs, a different sign replaces the last one
        /// and a repeated sign is ignored, so pressing + next gives "5-+".
        /// </summary>
        private void AppendSign(Operator sign)
        {
            inputIsResult = false;
            if (Input.Count > 2)
            {
                Node lastNode = Input.Last();
                Node secondLastNode = Input[Input.Count - 2];
                if (lastNode is ISign && secondLastNode is ISign)
                {
                    if (lastNode != sign)
                    {
                        Input.RemoveAt(Input.Count - 1);
                        Input.Add(sign);
                    }
                    return;
                }
            }
            Input.Add(sign);
        }
        
        /// <summary>
        /// Receives Mul and Div presses. After a + or - the press is ignored, so "5+" stays "5+".
        /// After any other operator it replaces that operator, so "5×" followed by Div becomes
        /// "5/".
        /// </summary>
        private void AppendOperator(Operator op)
        {
            inputIsResult = false;
            if (Input.Count > 0)
            {
                if (Input.Last() is ISign)
                {
                    return;
                }

                if (Input.Last() is Operator && !(Input.Last() is Percent))
                {
                    RemoveLast();
                    Input.Add(op);
                }
                else
                {
                    Input.Add(op);
                }
                
                if (Input.Last() is Percent)
                {
                    Calculate();
                }
            }
        }
        /// <summary>
        /// Follows only a Number. A Value ending in a comma is first trimmed with RemoveLast, so
        /// "50," does not turn into "50,/100". The percent then adds "/100" and the answer is
        /// recalculated, e.g. 50 gives 0.5.
        /// </summary>
        private void AppendPercent(Percent percent)
        {
            inputIsResult = false;
            if (Input.Count > 0)
            {
                if (Input.Last() is Number number)
                {
                    if (number.Value.EndsWith(",", System.StringComparison.Ordinal))
                    {
                        Input[Input.Count - 1] = number.RemoveLast();
                    }
                    Input.Add(percent);
                    Calculate();
                }
            }
        }
    }

    /// <summary>
    /// Display strings for the keys. Mul shows "×" but contributes "*" to the expression, and Div's
    /// Symbol here is what DivideByZero matches.
    /// </summary>
    public static class Symbols
    {
        public static string Add => "+";
        public static string Sub => "-";
        public static string Mul => "×";
        public static string Div => "/";
        public static string Pi => "π";
        public static string Percent => "%";
        public static string Equal => "=";
        public static string Clear => "C";
        public static string Back => "⌫";
    }

    /// <summary>
    /// Symbol is what a key shows, and Value is the text joined into the evaluated expression; the
    /// two differ for Mul, Percent and Pi.
    /// </summary>
    public abstract class Node : MvxNotifyPropertyChanged
    {
        public abstract string Symbol { get; set; }
        public abstract string Value { get; set; }
    }

    public abstract class Operator : Node
    {
    }

    /// <summary>
    /// The Value getter returns a fixed string whatever the constructor passes to the base Number.
    /// </summary>
    public class Pi : Number
    {
        public Pi(string value) : base(value)
        { }
        public override string Symbol { get => Symbols.Pi; }
        public override string Value { get => "3,14159265359"; }
    }

    /// <summary>
    /// Add and Sub are the only types here marked ISign. That sends them to AppendSign instead of
    /// AppendOperator, and it lets AppendOperator refuse to follow them.
    /// </summary>
    public class Add : Operator, ISign
    {
        private string symbol = Symbols.Add;
        private string value = Symbols.Add;
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }

    public class Sub : Operator, ISign
    {
        private string symbol = Symbols.Sub;
        private string value = Symbols.Sub;
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }

    public class Mul : Operator
    {
        private string symbol = Symbols.Mul;
        private string value = "*";
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }

    public class Div : Operator
    {
        private string symbol = Symbols.Div;
        private string value = Symbols.Div;
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }

    /// <summary>
    /// Derives from Node rather than Operator, so Calculate still evaluates an expression ending in
    /// it, and Apply reaches it only in its last branch.
    /// </summary>
    public class Percent : Node
    {
        private string symbol = Symbols.Percent;
        private string value = "/100";
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }

    /// <summary>
    /// Field initializers run before the constructor body, so the "." and "," defaults are always
    /// replaced by the separator passed in.
    /// </summary>
    public class Point : Operator
    {
        public Point(string symbol)
        {
            this.symbol = symbol;
            value = symbol;
        }

        private string symbol = ".";
        private string value = ",";
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }

    /// <summary>
    /// Equal, Clear and Back are never added to Input by the handlers here; they derive from
    /// Operator only to travel through Apply as key presses.
    /// </summary>
    public class Equal : Operator
    {
        private string symbol = Symbols.Equal;
        private string value = "=";
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }

    public class Clear : Operator
    {
        private string symbol = Symbols.Clear;
        private string value = "C";
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }

    public class Back : Operator
    {
        private string symbol = Symbols.Back;
        private string value = "⌫";
        public override string Symbol { get => symbol; set => this.symbol = value; }
        public override string Value { get => value; set => this.value = value; }
    }
}
