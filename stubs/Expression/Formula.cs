// Stand-in for the Expression add-on's Formula, the evaluator of the config's skill formulas: the caller puts
// the numbers in the text (e.g. "$level" replaced by 3) and Evaluate works out the arithmetic with a small
// recursive-descent parser: + - * / %, parentheses, unary signs, decimal numbers, and min, max, floor, ceil,
// abs, round.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Expression
{
    /// <summary>The value a formula came to.</summary>
    public class Value
    {
        private readonly double number;
        internal Value(double number) { this.number = number; }
        public string AsString { get { return number.ToString(CultureInfo.InvariantCulture); } }
    }

    public class Formula
    {
        private string text;
        private int pos;

        public string Statement { get; set; }

        /// <summary>The last result; NaN when the last evaluation failed.</summary>
        public Value Result { get; private set; }

        /// <summary>Called with the reason when a statement cannot be evaluated.</summary>
        public Action<string> OnEvaluateFailed;

        /// <summary>Evaluates Statement: the result, or null (and OnEvaluateFailed called) when it is not a formula.</summary>
        public Value Evaluate()
        {
            try
            {
                text = Statement ?? "";
                pos = 0;
                double v = Sum();
                Skip();
                if (pos < text.Length) throw Fail("unexpected '" + text[pos] + "'");
                return Result = new Value(v);
            }
            catch (FormatException e)
            {
                Result = new Value(double.NaN);
                if (OnEvaluateFailed != null) OnEvaluateFailed(e.Message);
                return null;
            }
        }

        private FormatException Fail(string why) { return new FormatException(why + " at " + pos + " in \"" + text + "\""); }

        private void Skip() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }

        private bool Take(char c)
        {
            Skip();
            if (pos < text.Length && text[pos] == c) { pos++; return true; }
            return false;
        }

        private double Sum()
        {
            double v = Product();
            while (true)
            {
                if (Take('+')) v += Product();
                else if (Take('-')) v -= Product();
                else return v;
            }
        }

        private double Product()
        {
            double v = Unary();
            while (true)
            {
                if (Take('*')) v *= Unary();
                else if (Take('/')) v /= Unary();
                else if (Take('%')) v %= Unary();
                else return v;
            }
        }

        private double Unary()
        {
            if (Take('-')) return -Unary();
            if (Take('+')) return Unary();
            return Primary();
        }

        private double Primary()
        {
            Skip();
            if (Take('('))
            {
                double v = Sum();
                if (!Take(')')) throw Fail("')' expected");
                return v;
            }
            int start = pos;
            if (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
            {
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
                if (!double.TryParse(text.Substring(start, pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double n))
                    throw Fail("bad number");
                return n;
            }
            while (pos < text.Length && char.IsLetter(text[pos])) pos++;
            if (pos == start) throw Fail(pos < text.Length ? "unexpected '" + text[pos] + "'" : "value expected");
            string name = text.Substring(start, pos - start).ToLowerInvariant();
            if (!Take('(')) throw Fail("unknown name '" + name + "'");
            var args = new List<double>();
            if (!Take(')'))
            {
                do args.Add(Sum()); while (Take(','));
                if (!Take(')')) throw Fail("')' expected");
            }
            return Call(name, args);
        }

        private double Call(string name, List<double> a)
        {
            int count = name == "min" || name == "max" ? 2 : 1;
            if (a.Count != count) throw Fail(name + " takes " + count + " value(s)");
            switch (name)
            {
                case "min": return Math.Min(a[0], a[1]);
                case "max": return Math.Max(a[0], a[1]);
                case "floor": return Math.Floor(a[0]);
                case "ceil": return Math.Ceiling(a[0]);
                case "abs": return Math.Abs(a[0]);
                case "round": return Math.Round(a[0], MidpointRounding.AwayFromZero);
                default: throw Fail("unknown function '" + name + "'");
            }
        }
    }
}
