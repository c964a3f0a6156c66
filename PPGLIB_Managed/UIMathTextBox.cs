/*
 * Converts math formulas between the stored form, with tag IDs, and the shown form, with tag
 * names. Export rewrites each stored tag with one regex replacement. Import runs a
 * recursive-descent parser that builds both forms together, one parse method per grammar level:
 * expression, then term, then factor. All parser methods share one read position, which each step
 * advances past what it consumes and which every error reports. A parser is made for one text:
 * call Parse once, then read Stored and Display.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Manage_ImportExport;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Text box of the formula of a math action. A formula is numbers, tags, the operators + - * /
    /// % (remainder), a leading - and parentheses, e.g. "&lt;#Counter&gt; * 2 + (&lt;#Level&gt; - 1A)".
    /// In hex mode the numbers are hexadecimal integers (digits 0-9, A-F), otherwise decimal
    /// ("12", "0.5").
    /// The formula has two forms, with one space around each operator between two operands and
    /// the numbers upper-case:
    ///   stored form (EventActionInfo_Math.Formula): each tag as "&lt;@tagID&gt;", e.g. "&lt;@3&gt; * 2";
    ///   shown form (FormulaDisplay, the export and import files): each tag as "&lt;#TagName&gt;",
    ///   e.g. "&lt;#Counter&gt; * 2".
    /// These are the forms of the tags embedded in texts (EmbeddedStruct). A formula's tags must be
    /// numeric tags of the tag database.
    /// </summary>
    public class UIMathTextBox : TextBox
    {
        private static readonly Regex StoredTag = new Regex(@"<@(-?\d+)>");

        //格納する形 (タグ番号) を表示の形 (タグ名) にする
        static public string ParseFormulaForExport(ManagedLibrary manageLIB, string formula)
        {
            // short.Parse throws OverflowException for an ID outside the short range, and a null
            // formula yields an empty string.
            return StoredTag.Replace(formula ?? "", match => "<#" + manageLIB.GetTagNameFromID(short.Parse(match.Groups[1].Value)) + ">");
        }

        /// <summary>
        /// Reads a formula in the shown form (any spacing, numbers in either case) and gives its
        /// stored form and its shown form; throws ParseFormulaException when it cannot be read.
        /// </summary>
        static public void ParseFormulaForImport(ManagedLibrary manageLIB, string formulaText, bool isHexMode, ref string formula, ref string formulaDisplay)
        {
            // Turning null into an empty text makes Parse report "The formula is empty." rather
            // than fail on a null reference.
            FormulaParser parser = new FormulaParser(manageLIB, formulaText ?? "", isHexMode);
            parser.Parse();
            // The ref outputs are set only after Parse returns, so when it throws the caller's
            // strings keep their old values.
            formula = parser.Stored;
            formulaDisplay = parser.Display;
        }

        /// <summary>
        /// expression = term { ("+" | "-") term }, term = factor { ("*" | "/" | "%") factor },
        /// factor = "-" factor | number | tag | "(" expression ")".
        /// </summary>
        private class FormulaParser
        {
            private readonly ManagedLibrary _manageLIB;
            private readonly string _text;
            private readonly bool _isHexMode;
            /// <summary>
            /// Before throwing, some branches move this back to the start of the bad token so that
            /// the error points there.
            /// </summary>
            private int _position = 0;

            public string Stored = "";
            public string Display = "";

            public FormulaParser(ManagedLibrary manageLIB, string text, bool isHexMode)
            {
                _manageLIB = manageLIB;
                _text = text;
                _isHexMode = isHexMode;
            }

            public void Parse()
            {
                SkipSpace();
                if (_position >= _text.Length)
                    throw Error("The formula is empty.");
                ParseExpression(out Stored, out Display);
                SkipSpace();
                // Text left after a complete expression is either an unmatched ")" or a second
                // operand, as in "2 3", which stops after "2".
                if (_position < _text.Length)
                {
                    if (_text[_position] == ')')
                        throw Error("\")\" has no \"(\".");
                    throw Error("An operator is missing.");
                }
            }

            private void ParseExpression(out string stored, out string display)
            {
                ParseTerm(out stored, out display);
                // NextIs skips spaces, and the operator is then consumed, so "1+2*3" is rebuilt as
                // "1 + 2 * 3" with one space around each operator; the loop joins terms left to
                // right.
                while (NextIs('+') || NextIs('-'))
                {
                    char op = _text[_position++];
                    string rightStored, rightDisplay;
                    ParseTerm(out rightStored, out rightDisplay);
                    stored += " " + op + " " + rightStored;
                    display += " " + op + " " + rightDisplay;
                }
            }

            private void ParseTerm(out string stored, out string display)
            {
                ParseFactor(out stored, out display);
                while (NextIs('*') || NextIs('/') || NextIs('%'))
                {
                    char op = _text[_position++];
                    string rightStored, rightDisplay;
                    ParseFactor(out rightStored, out rightDisplay);
                    stored += " " + op + " " + rightStored;
                    display += " " + op + " " + rightDisplay;
                }
            }

            private void ParseFactor(out string stored, out string display)
            {
                SkipSpace();
                if (_position >= _text.Length)
                    throw Error("A number or a tag is missing at the end.");

                char c = _text[_position];
                // A leading minus is joined to its operand with no space, so "2 - - 3" becomes "2
                // - -3".
                if (c == '-')
                {
                    _position++;
                    ParseFactor(out stored, out display);
                    stored = "-" + stored;
                    display = "-" + display;
                }
                else if (c == '(')
                {
                    int start = _position++;
                    ParseExpression(out stored, out display);
                    if (!NextIs(')'))
                    {
                        // The error points at the "(" that is left open, not at the place where
                        // reading stopped.
                        _position = start;
                        throw Error("\"(\" has no \")\".");
                    }
                    _position++;
                    stored = "(" + stored + ")";
                    display = "(" + display + ")";
                }
                else if (c == '<')
                {
                    ParseTag(out stored, out display);
                }
                else if (IsNumberChar(c))
                {
                    // In decimal mode a letter does not start a number, so "x" falls to the last
                    // branch; in hex mode "a" starts a number.
                    stored = display = ParseNumber();
                }
                else
                {
                    throw Error("A number or a tag is missing.");
                }
            }

            //<#タグ名>
            private void ParseTag(out string stored, out string display)
            {
                int start = _position;
                // The name ends at the first ">", so a tag name cannot contain ">".
                int end = _text.IndexOf('>', start);
                if (!(start + 1 < _text.Length && _text[start + 1] == '#') || end < 0)
                    throw Error("A tag is written as <#TagName>.");
                string tagName = _text.Substring(start + 2, end - start - 2);
                short tagID = _manageLIB.GetTagIDFromName(tagName);
                // An ID of zero or less counts as a name not found.
                if (tagID <= 0)
                    throw Error("The tag \"" + tagName + "\" is not in the tag database.");
                if (!_manageLIB.CompareTagDataType(_manageLIB.GetTagInfoFromID(tagID), TagGroup.Numeric))
                    throw new ParseFormulaException("The tag \"" + tagName + "\" is not numeric.", _text, start, tagID);
                _position = end + 1;
                stored = "<@" + tagID.ToString() + ">";
                // The shown form takes the name the database gives for the ID rather than the text
                // as typed.
                display = "<#" + _manageLIB.GetTagNameFromID(tagID) + ">";
            }

            private string ParseNumber()
            {
                int start = _position;
                // The scan takes letters, digits and dots greedily even in decimal mode, so "12ab"
                // is rejected as one token rather than split into "12" and "ab". The token is
                // upper-cased, so hex "1a" becomes "1A". In decimal mode "0.5" passes, while ".5"
                // and "5." are rejected.
                while (_position < _text.Length && (IsNumberChar(_text[_position]) || char.IsLetterOrDigit(_text[_position]) || _text[_position] == '.'))
                    _position++;
                string number = _text.Substring(start, _position - start).ToUpperInvariant();
                bool isValid = _isHexMode ? Regex.IsMatch(number, "^[0-9A-F]+$") : Regex.IsMatch(number, @"^[0-9]+(\.[0-9]+)?$");
                if (!isValid)
                {
                    _position = start;
                    throw Error("\"" + number + "\" is not a " + (_isHexMode ? "hexadecimal" : "decimal") + " number.");
                }
                return number;
            }

            private bool IsNumberChar(char c)
            {
                // A dot can start a number in hex mode too, but the hex pattern then rejects it.
                return ('0' <= c && c <= '9') || c == '.' || (_isHexMode && (('A' <= c && c <= 'F') || ('a' <= c && c <= 'f')));
            }

            private bool NextIs(char c)
            {
                SkipSpace();
                return _position < _text.Length && _text[_position] == c;
            }

            private void SkipSpace()
            {
                while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
                    _position++;
            }

            /// <summary>
            /// This only builds the exception, capturing the position at the moment it is called;
            /// callers throw it themselves.
            /// </summary>
            private ParseFormulaException Error(string message)
            {
                return new ParseFormulaException(message, _text, _position);
            }
        }
    }
}
