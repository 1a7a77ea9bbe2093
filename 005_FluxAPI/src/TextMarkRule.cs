using System;
using Sheaf.Fonts;


namespace Flux.API
{
    /// <summary>
    /// Rule for marking text. It can be created empty by scripts or wrapped around an existing
    /// engine rule.
    /// </summary>
    public class TextMarkRule
    {
        internal readonly Flux.TextMarkRule Q;

        protected internal TextMarkRule( Flux.TextMarkRule q )
        {
            Q = q;
        }

        internal static TextMarkRule Wrap( Flux.TextMarkRule q )
        {
            if( q is not null )
                return new TextMarkRule( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is TextMarkRule a && a.Q.Equals( Q );
        }

        /// <summary>
        /// A public constructor so scripts can build a new rule. It owns a new engine rule that no
        /// other object has a reference to yet.
        /// </summary>
        public TextMarkRule()
        {
            Q = new Flux.TextMarkRule();
        }

        public bool Disabled
        {
            get { return Q.Disabled; }
            set { Q.Disabled = value; }
        }

        /// <summary>
        /// How to horizontally align text relative to the given bounds
        /// </summary>
        public EHorizontalAlignment HAlignment
        {
            get { return Q.HAlignment; }
            set { Q.HAlignment = value; }
        }

        /// <summary>
        /// The height of the text to be marked, in mm.
        /// </summary>
        public float Height
        {
            get { return Q.Height; }
            set { Q.Height = value; }
        }

        /// <summary>
        /// Whether or not to position all the text vertically within the same bounding area, or consider each line separate
        /// </summary>
        public bool IsGroupedVertical
        {
            get { return Q.IsGroupedVertical; }
            set { Q.IsGroupedVertical = value; }
        }

        /// <summary>
        /// Whether the text should be rotated horizontally, vertically, or fit to the bounding box region
        /// </summary>
        public ETextMarkOrientation Orientation
        {
            get { return Q.Orientation; }
            set { Q.Orientation = value; }
        }

        public string TextExp
        {
            get { return Q.TextExp; }
            set { Q.TextExp = value; }
        }

        /// <summary>
        /// The type of text marking to be used.
        /// </summary>
        public EMarkOutputType Type
        {
            get { return Q.Type; }
            set { Q.Type = value; }
        }

        /// <summary>
        /// How to align text, relative to the given bounds
        /// </summary>
        public EVerticalAlignment VAlignment
        {
            get { return Q.VAlignment; }
            set { Q.VAlignment = value; }
        }
    }
}
