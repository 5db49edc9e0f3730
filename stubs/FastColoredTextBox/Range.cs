// Stand-in for the FastColoredTextBox control's text types (Place, Range, Line and the small
// setting types), written for this project: only the members the editor calls.
using System;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// A position in the text: column iChar of line iLine, both zero-based.
    /// </summary>
    public struct Place : IEquatable<Place>
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }

        public static bool operator ==(Place p1, Place p2)
        {
            return p1.Equals(p2);
        }

        public static bool operator !=(Place p1, Place p2)
        {
            return !p1.Equals(p2);
        }

        public bool Equals(Place other)
        {
            return this.iChar == other.iChar && this.iLine == other.iLine;
        }

        public override bool Equals(object obj)
        {
            return obj is Place && this.Equals((Place)obj);
        }

        public override int GetHashCode()
        {
            return this.iChar ^ (this.iLine << 16);
        }

        public override string ToString()
        {
            return "(" + this.iChar + "," + this.iLine + ")";
        }
    }

    /// <summary>
    /// A span of text between two places. The editor's Selection is a live range: reading it
    /// gives the caret and selection, and assigning its Start or End moves them.
    /// </summary>
    public class Range
    {
        /// <summary>
        /// The editor the range belongs to.
        /// </summary>
        public readonly FastColoredTextBox tb;
        private readonly bool _isSelection;
        private Place _start;
        private Place _end;

        public Range(FastColoredTextBox tb, Place start, Place end)
        {
            this.tb = tb;
            this._start = start;
            this._end = end;
        }

        internal Range(FastColoredTextBox tb)
        {
            this.tb = tb;
            this._isSelection = true;
        }

        /// <summary>
        /// Setting Start collapses the range onto it, as a caret.
        /// </summary>
        public Place Start
        {
            get { return this._isSelection ? this.tb.SelectionPlaces().Item1 : this._start; }
            set
            {
                if (this._isSelection)
                {
                    this.tb.Select(value, value);
                }
                this._start = value;
                this._end = value;
            }
        }

        public Place End
        {
            get { return this._isSelection ? this.tb.SelectionPlaces().Item2 : this._end; }
            set
            {
                if (this._isSelection)
                {
                    this.tb.Select(this.Start, value);
                }
                this._end = value;
            }
        }

        public string Text
        {
            get
            {
                int start = this.tb.PlaceToPosition(this.Start);
                int end = this.tb.PlaceToPosition(this.End);
                return this.tb.Text.Substring(Math.Min(start, end), Math.Abs(end - start));
            }
        }

        public int TextLength
        {
            get { return this.Text.Length; }
        }

        public int FromLine
        {
            get { return Math.Min(this.Start.iLine, this.End.iLine); }
        }

        public bool ReadOnly
        {
            get { return this.tb.ReadOnly; }
        }

        /// <summary>
        /// A fixed copy of the range's current places.
        /// </summary>
        public Range Clone()
        {
            return new Range(this.tb, this.Start, this.End);
        }
    }

    /// <summary>
    /// One line of the editor's text, without its line break.
    /// </summary>
    public class Line
    {
        public Line(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>
    /// Arguments of the editor's TextChanged event.
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
    }

    public enum Language
    {
        Custom,
        Python
    }

    /// <summary>
    /// Colours of the editor's folding markers; a setting only, nothing is drawn with it.
    /// </summary>
    [Serializable]
    public class ServiceColors
    {
    }

    /// <summary>
    /// The style of SameWordsStyle; a setting only, nothing is drawn with it.
    /// </summary>
    public class MarkerStyle
    {
    }
}
