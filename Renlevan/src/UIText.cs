/*
 * Text UI component that measures a string, lays it out as one or more lines according to a layout
 * mode, and draws each line separately. SetText measures it as a single line;
 * CalculateDrawPosition then refits it to the parent, possibly shrinking _scale or rebuilding
 * _textLineList, lets the base class place it, and computes an origin per line from the alignment
 * rules. Draw renders only after the component has been pre-drawn, pairing each stored line with
 * its origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class UIText : UIContent
    {
        string _fontName;
        SpriteFont _spriteFont;
        string _text;
        public string Text { get { return _text; } }
        UITextLayout _textLayout;
        /// <summary>
        /// Width limit for fitting; 0 means use the parent's inner width instead. Crop compares
        /// against this value directly.
        /// </summary>
        float _availableWidth;
        float _firstLineOffset;
        float _nextLineOffset;

        /// <summary>
        /// Lines actually drawn, rebuilt by SetText and every layout pass; _textLineOriginList
        /// holds the matching origins.
        /// </summary>
        List<string> _textLineList = new List<string>(); // calculated
        List<Vector2> _textLineOriginList = new List<Vector2>(); // calculated
        /// <summary>
        /// Scale requested through the Scale setter; _scale is reset to it before each fit so
        /// DownScaleToFitX shrinks from the requested size instead of compounding.
        /// </summary>
        Vector2 _textScale = Vector2.One; // calculated
        public override Vector2 Scale { set { _scale = value; _textScale = value; } }

        public enum UITextLayout
        {
            None,
            DownScaleToFitX,
            DownScaleToFitAspect,
            Crop,
            SplitLines
        }

        public UIText( ContentManager contentManager ) : base( contentManager )
        { }

        /// <summary>
        /// The text is set before the font, so this SetText does not measure; sizing waits for
        /// CalculateDrawPosition.
        /// </summary>
        public UIText( ContentManager contentManager, string text, SpriteFont spriteFont, Color color ) : base( contentManager )
        { SetText( text, color ); SetFont( spriteFont ); }

        public void SetFontName( string fontName )
        { _fontName = fontName; }

        public void SetFont( SpriteFont spriteFont )
        { _spriteFont = spriteFont; }

        public void SetText( string text, Color color )
        { _textLineList.Clear(); _text = text; _drawColor = color;
            // Measuring needs both text and font; otherwise _drawSize keeps its previous value and
            // the line list stays empty until the next layout pass.
            if ( _text != null && _spriteFont != null ) { _drawSize = KeepTextOnOneLine( _text ); } }

        public void SetText( string text )
        { _textLineList.Clear(); _text = text;
            if ( _text != null && _spriteFont != null ) { _drawSize = KeepTextOnOneLine( _text ); } }

        public void SetColor( Color color )
        { _drawColor = color; }

        public void SetTextLayout( UITextLayout textLayout, float firstLineOffset, float nextLineOffset )
        { _textLayout = textLayout; _firstLineOffset = firstLineOffset; _nextLineOffset = nextLineOffset; }

        public void SetTextLayout( UITextLayout textLayout )
        { SetTextLayout( textLayout, 0f, 0f ); }

        public void SetAvailableWidth( float availableWidth )
        { _availableWidth = availableWidth; }

        /// <summary>
        /// Fitting comes first because it sets _drawSize and the line list; origins come last
        /// because they are computed from that line list.
        /// </summary>
        public override void CalculateDrawPosition( UICollection parentContainer, UIComponent previousChild, int positionTransitionTime = 0 )
        { if ( _spriteFont != null && _text != null )
            { _drawSize = FitTextToContainer( parentContainer, _textLayout ); // re-calculates _scale... and _textLineList...
            base.CalculateDrawPosition( parentContainer, previousChild, positionTransitionTime );
            CalculateTextLineOrigins(); } }

        public Vector2 FitTextToContainer( UICollection parentContainer, UITextLayout textLayout )
        {
            _scale = _textScale;
            Vector2 drawSize = _spriteFont.MeasureString( _text ) * _textScale;
            float containerWidth = 0f;
            // Example: a parent 300 wide with padding 10 and no _availableWidth leaves 280, less
            // the draw offset.
            if ( _availableWidth != 0f ) { containerWidth = _availableWidth; }
            else { containerWidth = parentContainer.DrawSize.X - 2f * parentContainer.Padding.X; }
            containerWidth -= _drawOffset.X;

            switch ( textLayout ) {
                case UITextLayout.SplitLines : { drawSize = SplitTextIntoLines( _text, _spriteFont, _scale, containerWidth ); break; }
                // Squeezes only the X scale by the ratio of room to measured width: text measuring
                // 300 at scale 1, with no first-line offset and 200 of room, gives scale.X = 200 /
                // 300 ≈ 0.67, then the text is remeasured on one line.
                case UITextLayout.DownScaleToFitX : { if ( drawSize.X + _firstLineOffset > containerWidth ) { _scale.X = _textScale.X * ( ( containerWidth - _firstLineOffset ) / drawSize.X ); }
                        drawSize = KeepTextOnOneLine( _text ); break; }
                case UITextLayout.Crop : { drawSize = CropText( _text ); break; }
                case UITextLayout.None : { drawSize = KeepTextOnOneLine( _text ); break; }
                case UITextLayout.DownScaleToFitAspect : { break; }
                default : { drawSize = KeepTextOnOneLine( _text ); break; }
            }

            return drawSize;
        }

        Vector2 KeepTextOnOneLine( string text )
        { Vector2 drawSize = _spriteFont.MeasureString( _text ) * _scale; drawSize.X += _firstLineOffset;
            _textLineList.Clear(); _textLineList.Add( _text );
            return drawSize; }

        Vector2 CropText( string text )
        { Vector2 drawSize = _spriteFont.MeasureString( _text ) * _scale; drawSize.X += _firstLineOffset;
          string s = "...";
            _textLineList.Clear();
            // The whole text is kept if narrower than _availableWidth; otherwise the longest
            // prefix that fits with "..." appended, trying from the full length down, e.g.
            // "Settings...", then "Setting...". If not one character plus the ellipsis fits, only
            // "..." remains.
            if ( drawSize.X < _availableWidth ) { _textLineList.Add( _text ); }
            else { string croppedText;
                for ( int i=_text.Length; i>0; i-- )
                {  croppedText = _text.Substring( 0, i ) + s; drawSize = _spriteFont.MeasureString( croppedText ) * _scale;
                    if ( drawSize.X < _availableWidth ) { _textLineList.Add( croppedText ); break; } } }
            if ( _textLineList.Count == 0 ) { drawSize = _spriteFont.MeasureString( s ) * _scale; _textLineList.Add( s ); }
            return drawSize; }

        /// <summary>
        /// Greedy word wrap over words split at spaces and backslashes; the first line gets
        /// maxLineWidth minus the first-line offset, later lines minus the next-line offset, and a
        /// word starting with "[n]" forces a break. Returns the widest finished line by line count
        /// times scaled spacing.
        /// </summary>
        Vector2 SplitTextIntoLines( string text, SpriteFont font, Vector2 scale, float maxLineWidth )
        {
            _textLineList.Clear(); _textLineList.Add( "" );
            float lineSpacing = font.LineSpacing * scale.Y; Vector2 textSize = new Vector2( 0f, lineSpacing );
            string word = null;
            float lineWidth = 0f;
            float availableWidth = maxLineWidth - _firstLineOffset;
            int wordIndex = 0;
            string[] textWords = text.Split( new Char[] { ' ', '\\' } );
            if ( textWords != null && textWords.Length > 0 ) { word = textWords[wordIndex++]; }
            while ( word != null )
            {
                if ( _textLineList.Last().Equals( "" ) )
                {
                    // On an empty line the "[n]" marker is only stripped, since a new line has
                    // begun; a bare "[n]" is kept as text.
                    if ( word.StartsWith( "[n]" ) && word.Length > 3 ) { word = word.Substring( 3 ); }
                    lineWidth = font.MeasureString( word ).X * scale.X;
                    // A word wider than a whole line is broken by characters: prefixes grow until
                    // one reaches the width, and the prefix one character shorter fills this line.
                    // With 10-unit characters and 35 of room, "abcdefgh" reaches 40 at "abcd", so
                    // "abc" stays and "defgh" carries on.
                    if ( lineWidth > availableWidth ) {
                        string lastLine = ""; float lastLineWidth = 0f; string nextLine = "";
                        float nextLineWidth = 0f; int i = 0;
                        while ( nextLineWidth < availableWidth ) {
                            lastLine = nextLine; lastLineWidth = nextLineWidth; i++; nextLine = word.Substring( 0, i );
                            nextLineWidth = font.MeasureString( nextLine ).X * scale.X; }
                        _textLineList[_textLineList.Count-1] = lastLine; textSize.X = Math.Max( textSize.X, lastLineWidth );
                        _textLineList.Add( "" );
                        textSize.Y += lineSpacing;
                        availableWidth = maxLineWidth - _nextLineOffset;
                        word = word.Substring( i-1, word.Length - i + 1 ); } // leftover...
                    else {
                        _textLineList[_textLineList.Count-1] = word; word = wordIndex < textWords.Length ? textWords[wordIndex++] : null; } }
                else if ( word.StartsWith( "[n]" ) && word.Length > 3 )
                {
                    word = word.Substring( 3 );
                    _textLineList.Add( "" ); textSize.Y += lineSpacing; availableWidth = maxLineWidth - _nextLineOffset; }
                else
                {
                    string l = _textLineList.Last() + " " + word;
                    lineWidth = font.MeasureString( l ).X * scale.X;
                    if ( lineWidth > availableWidth ) {
                        // The current word is not consumed; it is retried on the new empty line.
                        textSize.X = Math.Max( textSize.X, font.MeasureString( _textLineList.Last() ).X * scale.X );
                        _textLineList.Add( "" ); textSize.Y += lineSpacing; availableWidth = maxLineWidth - _nextLineOffset; }
                    else { _textLineList[_textLineList.Count-1] += " " + word;
                        word = wordIndex < textWords.Length ? textWords[wordIndex++] : null; }
                }
            }
            return textSize;
        }

        /// <summary>
        /// Origins are subtracted from the draw position, so lowering y by one spacing per line
        /// moves each following line down. With 3 lines of spacing 20 and CenterInContainer, y runs
        /// 30, 10, -10, centring the 60-unit block. Centred lines are each centred on their own
        /// width, right-aligned lines end at the position, and left-aligned ones shift right by
        /// their line offset.
        /// </summary>
        void CalculateTextLineOrigins()
        { _textLineOriginList = new List<Vector2>();
            int textLineCount = _textLineList.Count;
            float x = 0f;
            float y = _drawOrigin.Y;
            float lineSpacing = _spriteFont.LineSpacing;
            switch ( _vAlignRule ) {
                case VAlignRule.TopInContainer : { y = _drawOrigin.Y; break; }
                case VAlignRule.CenterInContainer : { y = lineSpacing * textLineCount * 0.5f; break; }
                case VAlignRule.BottomInContainer : { y = -_drawOrigin.Y + lineSpacing * textLineCount; break; }
            }
            float firstLineOffset = _firstLineOffset;
            foreach ( string line in _textLineList )
            { switch ( _hAlignRule ) {
                    case HAlignRule.CenterInContainer : { x = _spriteFont.MeasureString( line ).X * 0.5f; break; }
                    case HAlignRule.RightInContainer : { x = -_drawOrigin.X + _spriteFont.MeasureString( line ).X + firstLineOffset; break; }
                    case HAlignRule.LeftInContainer :
                    default : { x = _drawOrigin.X - firstLineOffset; break; }
                }
              _textLineOriginList.Add( new Vector2( x, y ) );
              y -= lineSpacing; firstLineOffset = _nextLineOffset;
            } }

        public override void LoadContent()
        {
            base.LoadContent();

            // A font given directly through SetFont takes precedence over the name.
            if ( _spriteFont == null && _fontName != null )
                _spriteFont = _contentManager.Load<SpriteFont>( "Graphics/fonts/" + _fontName );
        }

        public override void Draw( SpriteBatch spriteBatch, Matrix matrix, float transitionAlpha, Vector2 collectionOffset )
        { if ( _preDrawn )
            {
                base.Draw( spriteBatch, matrix, transitionAlpha, collectionOffset );

                if ( _textLineList.Count > 0 && _spriteFont != null ) {
                    DrawTextLines( spriteBatch, matrix, transitionAlpha, collectionOffset ); }
            }
        }

        public void DrawTextLines( SpriteBatch spriteBatch, Matrix matrix, float transitionAlpha, Vector2 collectionOffset )
        { // effectAlpha like Rotation & Scale is not aligned to rotation center ! (aligned to container)
            // The smaller count keeps lines and origins paired when SetText has rebuilt the lines
            // but no layout pass has recomputed the origins yet.
            int lineCount = Math.Min( _textLineList.Count, _textLineOriginList.Count );
            for ( int i=0; i<lineCount; i++) {
                // Each line gets its own batch with the caller's matrix; colour is dimmed by both
                // transition and effect alpha, and effect rotation and scale combine with the
                // component's own.
                spriteBatch.Begin( SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, matrix );
                spriteBatch.DrawString( _spriteFont, _textLineList[i],
                    _positionInParent + collectionOffset + _effectPosition,
                    _drawColor * transitionAlpha * _effectAlpha, _effectRotation + _rotation,
                    _textLineOriginList[i], _scale * _effectScale, SpriteEffects.None, 1f );
                spriteBatch.End();
            }
        }
    }
}
