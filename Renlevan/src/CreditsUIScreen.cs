using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using GameStateManagement;

using Renlevan.Common.Localization;

namespace Renlevan
{
    /// <summary>
    /// Credits screen derived from PhoneUIScreen. It uses _contentManager, _UIRoot, _rotationList,
    /// _audioPolicy, _buttonSound, SetTitle, SendClientEvent, ScreenManager and ExitScreen without
    /// declaring them, so all of them come from the base class.
    /// </summary>
    public class CreditsUIScreen : PhoneUIScreen
    {
        /// <summary>
        /// Back-end service taken from the game's service container during a fresh Activate. Its
        /// only reader is FeedbackButton_Tapped, which asks it for the player id to put into the
        /// feedback email.
        /// </summary>
        IBackEndManager _backEndManager;

        /// <summary>
        /// Passes null to the PhoneUIScreen constructor. No element is created here; the whole
        /// visible tree is built later, in Activate.
        /// </summary>
        public CreditsUIScreen() : base(null)
        {
        }

        /// <summary>
        /// Builds the tree in a strict order. Every element is aligned against a container or a
        /// sibling, and that container or sibling must be created before it. Moving a block below
        /// an element that refers to it, through LeftOfSibling or BelowSibling, would leave the
        /// reference pointing at a variable that does not exist yet.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // Base activation runs before any building, so whatever the base screen prepares on
            // activation is in place for the code below.
            base.Activate(instancePreserved);

            // The tree is built only when the instance was not preserved. A preserved instance
            // keeps the elements and the back-end reference it already holds. Building again on
            // every activation would attach a second frame, with a second copy of every panel, to
            // _UIRoot.
            if (!instancePreserved)
            {
                // reference
                _backEndManager = (IBackEndManager)PlatformSupport.GlobalData.RenlevanGame.Services.GetService(typeof(IBackEndManager));
                
                // Outer frame, 432 wide and 840 tall, centred on the root in both axes. Both
                // 400x400 panels are centred horizontally inside it, which leaves (432 - 400) / 2
                // = 16 pixels on each side. One panel is pinned to the top and one to the bottom,
                // so the two take 800 of the frame's 840 pixels of height.
                UIContainer credits = new UIContainer(_contentManager);

                credits.SetLayout(new Vector2(432f, 840f), FlowRule.NoFlow);
                credits.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                credits.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                credits.SetDefaultSpacing(new Vector2(16f, 16f), new Vector2(8f, 8f));
                credits.DrawRaster = true;
                credits.AddTo(_UIRoot);

                // title
                SetTitle(Localization.String_Credits, Color.Teal, credits);

                // service buttons
                UIContainer serviceBack = new UIContainer(_contentManager);

                // Upper panel with a NoFlow layout, unlike the VerticalListFlow of the lower
                // panel. Every child added to it sets its own vertical alignment, against the
                // panel or against a sibling.
                serviceBack.SetLayout(new Vector2(400f, 400f), FlowRule.NoFlow);
                serviceBack.SetDefaultSpacing(new Vector2(8f, 8f), new Vector2(8f, 8f));
                serviceBack.SetHAlign(HAlignRule.CenterInContainer, credits);
                // Pinned to the top of the frame. The credit list panel created later is pinned to
                // the bottom of the same frame.
                serviceBack.SetVAlign(VAlignRule.TopInContainer, credits);
                serviceBack.AddTo(credits);

                // Only the two 400x400 panels are added to the inherited _rotationList. The frame,
                // the buttons and the text elements are not.
                _rotationList.Add(serviceBack);
                
                // Any game culture name that begins with "zh" gets a Weibo button in the left slot
                // of the button row; every other culture gets Facebook there. Both branches use
                // the same 90x90 size and the same left-bottom placement, so the rest of the row
                // does not change with this choice.
                if (LocalizationUtils.GetGameCultureName().StartsWith("zh"))
                {
                    UIGraphicButton button1 = new UIGraphicButton(_contentManager, "weibo_ui", 1f, new Vector2(90f, 90f));

                    // A tap goes to WeiboButton_Tapped, which launches the Weibo target.
                    button1.SetClientEvent(WeiboButton_Tapped);
                    button1.SetHAlign(HAlignRule.LeftInContainer, serviceBack);
                    button1.SetVAlign(VAlignRule.BottomInContainer, serviceBack);
                    button1.AddTo(serviceBack);
                }
                else
                {
                    UIGraphicButton button1 = new UIGraphicButton(_contentManager, "facebook_ui", 1f, new Vector2(90f, 90f));

                    // Same slot, size and placement as the Weibo button, but wired to
                    // FbButton_Tapped.
                    button1.SetClientEvent(FbButton_Tapped);
                    button1.SetHAlign(HAlignRule.LeftInContainer, serviceBack);
                    button1.SetVAlign(VAlignRule.BottomInContainer, serviceBack);
                    button1.AddTo(serviceBack);
                }
                
                // The rest of the row is anchored from the right: rating at the right edge, email
                // to its left, and Twitter to the left of email. Four 90-pixel buttons use 360 of
                // the panel's 400 pixels, leaving 40 for all the gaps. A wider button or an extra
                // link in the chain would push it into the left-anchored social button.
                UIGraphicButton button2 = new UIGraphicButton(_contentManager, "rating_ui", 1f, new Vector2(90f, 90f));

                button2.SetClientEvent(RatingButton_Tapped);
                button2.SetHAlign(HAlignRule.RightInContainer, serviceBack);
                button2.SetVAlign(VAlignRule.BottomInContainer, serviceBack);
                button2.AddTo(serviceBack);

                // Placed LeftOfSibling of button2, so button2 must already exist. Moving or
                // removing the rating button moves this button as well.
                UIGraphicButton button3 = new UIGraphicButton(_contentManager, "email_ui", 1f, new Vector2(90f, 90f));

                button3.SetClientEvent(FeedbackButton_Tapped);
                button3.SetHAlign(HAlignRule.LeftOfSibling, button2);
                button3.SetVAlign(VAlignRule.BottomInContainer, serviceBack);
                button3.AddTo(serviceBack);

                // Chained off button3 in the same way, so its position depends on both buttons to
                // its right.
                UIGraphicButton button4 = new UIGraphicButton(_contentManager, "twitter_ui", 1f, new Vector2(90f, 90f));

                button4.SetClientEvent(TwitterButton_Tapped);
                button4.SetHAlign(HAlignRule.LeftOfSibling, button3);
                button4.SetVAlign(VAlignRule.BottomInContainer, serviceBack);
                button4.AddTo(serviceBack);

                // Logo animation from the "ui" set, centred at the top of the panel with a 16
                // offset. The byline texts that follow hang below it through BelowSibling.
                UIAnimation ani1 = new UIAnimation(_contentManager);

                ani1.SetAnimName("ui", "logo_renlevan");
                ani1.SetHAlign(HAlignRule.CenterInContainer, serviceBack);
                ani1.SetVAlign(16f, VAlignRule.TopInContainer, serviceBack);
                ani1.Scale = new Vector2(1f);
                ani1.AddTo(serviceBack);
                
                UIText text9 = new UIText(_contentManager);

                text9.SetFont(ScreenManager.Font);
                text9.SetText(Localization.String_AllaLin, Color.White);
                text9.SetVAlign(VAlignRule.BelowSibling, ani1);
                // Shown at a fixed scale of 1.5, with no text layout mode set, unlike the line
                // under it.
                text9.Scale = new Vector2(1.5f);
                text9.AddTo(serviceBack);

                UIText text10 = new UIText(_contentManager);

                text10.SetFont(ScreenManager.Font);
                // String.Format puts the credited name into the localized pattern at {0}. A
                // pattern without {0} drops the name. A pattern that refers to {1} or higher
                // throws FormatException while Activate is building, so the rest of the tree is
                // never added.
                text10.SetText(string.Format(Localization.String_With, Localization.String_TaneliArmanto), Color.White);
                text10.SetVAlign(-8f, VAlignRule.BelowSibling, text9);
                text10.Scale = new Vector2(1.5f);
                // Also drawn at 1.5, but with the DownScaleToFitX layout, so the combined
                // pattern-and-name string is fitted horizontally rather than kept at a fixed size.
                text10.SetTextLayout(Renlevan.UIText.UITextLayout.DownScaleToFitX);
                text10.AddTo(serviceBack);
                
                UIText text11 = new UIText(_contentManager);

                text11.SetFont(ScreenManager.Font);
                text11.SetText(Localization.String_Copyright, Color.LightGray);
                text11.SetVAlign(VAlignRule.BelowSibling, text10);
                text11.Scale = new Vector2(1.0f);
                text11.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines);
                text11.AddTo(serviceBack);

                // Built with the constructor that takes text, font and colour in one call. It is
                // aligned to the panel's top-right corner and to no sibling, so the logo chain
                // does not move it.
                UIText text12 = new UIText(_contentManager, PlatformSupport.GlobalData.GameVersion, ScreenManager.Font, Color.LightGray);

                text12.SetHAlign(HAlignRule.RightInContainer, serviceBack);
                text12.SetVAlign(VAlignRule.TopInContainer, serviceBack);
                text12.AddTo(serviceBack);

                // credits
                UIContainer creditsBack = new UIContainer(_contentManager);

                // Lower panel: a black, recessed 400x400 list whose children flow vertically in
                // the order they are added. That is why the name lines below set no vertical
                // alignment of their own. Scrolling is vertical and may wrap around, and automatic
                // scrolling uses AutoScrollSpeed 50 and AutoScrollDelay 3000.
                creditsBack.SetLayout(new Vector2(400f, 400f), FlowRule.VerticalListFlow);
                creditsBack.SetDefaultSpacing(new Vector2(8f, 8f), new Vector2(8f, 4f));
                creditsBack.SetHAlign(HAlignRule.CenterInContainer, credits);
                creditsBack.SetVAlign(VAlignRule.BottomInContainer, credits);
                creditsBack.BackgroundColor = Color.Black;
                creditsBack.DrawRecessEdge = true;
                creditsBack.VerticalScrollAllowed = true;
                creditsBack.WrapAroundScrollAllowed = true;
                creditsBack.AutoScrollSpeed = 50;
                creditsBack.AutoScrollDelay = 3000;
                creditsBack.AddTo(credits);
                
                _rotationList.Add(creditsBack);

                // First child of the list: an empty gray text aligned left and top with no offset,
                // added before the title and its logo.
                UIText emptyText = new UIText(_contentManager, String.Empty, ScreenManager.Font, Color.Gray);

                emptyText.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                emptyText.SetVAlign(VAlignRule.TopInContainer, creditsBack);
                emptyText.AddTo(creditsBack);

                UIText text = new UIText(_contentManager);

                text.SetFont(ScreenManager.Font);
                text.SetText(Localization.String_SnakeRewind, Color.Teal);
                // Title at scale 2 with a +200 offset; the logo added right after it uses -200.
                // The two offsets work as a pair, so changing one without the other moves the logo
                // relative to the title.
                text.SetVAlign(200f, VAlignRule.TopInContainer, creditsBack);
                text.Scale = new Vector2(2f);
                text.AddTo(creditsBack);

                UIAnimation ani2 = new UIAnimation(_contentManager);

                ani2.SetAnimName("ui", "logo_snakerewind");
                // No horizontal alignment is set for this logo, unlike the text entries around it.
                ani2.SetVAlign(-200f, VAlignRule.TopInContainer, creditsBack);
                ani2.AddTo(creditsBack);

                UIText text1 = new UIText(_contentManager);

                text1.SetFont(ScreenManager.Font);
                // Every section follows one pattern: a white heading at the default scale, then
                // one gray line per credited person at scale 1.5 with the same horizontal
                // alignment as the heading. This first heading uses a 180 offset; each later
                // heading uses 80.
                text1.SetText(Localization.String_GameDesign, Color.White);
                text1.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text1.SetVAlign(180f, VAlignRule.TopInContainer, creditsBack);
                text1.AddTo(creditsBack);
                
                UIText text1Person1 = new UIText(_contentManager);

                text1Person1.SetFont(ScreenManager.Font);
                // Names are read from the Localization class, not written as literals, so each
                // line shows whatever that resource holds for the current culture.
                text1Person1.SetText(Localization.String_TomEkstrom, Color.Gray);
                text1Person1.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text1Person1.Scale = new Vector2(1.5f);
                text1Person1.AddTo(creditsBack);

                UIText text1Person2 = new UIText(_contentManager);

                text1Person2.SetFont(ScreenManager.Font);
                text1Person2.SetText(Localization.String_KariJakobsson, Color.Gray);
                text1Person2.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text1Person2.Scale = new Vector2(1.5f);
                text1Person2.AddTo(creditsBack);
                
                UIText text1Person3 = new UIText(_contentManager);

                text1Person3.SetFont(ScreenManager.Font);
                text1Person3.SetText(Localization.String_TaneliArmanto, Color.Gray);
                text1Person3.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text1Person3.Scale = new Vector2(1.5f);
                text1Person3.AddTo(creditsBack);
                
                UIText text1Person4 = new UIText(_contentManager);

                text1Person4.SetFont(ScreenManager.Font);
                text1Person4.SetText(Localization.String_TaneliKulo, Color.Gray);
                text1Person4.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text1Person4.Scale = new Vector2(1.5f);
                text1Person4.AddTo(creditsBack);
                
                UIText text1Person5 = new UIText(_contentManager);

                text1Person5.SetFont(ScreenManager.Font);
                text1Person5.SetText(Localization.String_JaakkoArvilommi, Color.Gray);
                text1Person5.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text1Person5.Scale = new Vector2(1.5f);
                text1Person5.AddTo(creditsBack);

                UIText text2 = new UIText(_contentManager);

                text2.SetFont(ScreenManager.Font);
                text2.SetText(Localization.String_UIDesign, Color.White);
                // Headings alternate sides. This second one is right-aligned, and its name line
                // copies the right alignment so the whole section sits on one side.
                text2.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text2.SetVAlign(80f, VAlignRule.TopInContainer, creditsBack);
                text2.AddTo(creditsBack);
                
                UIText text2Person1 = new UIText(_contentManager);

                text2Person1.SetFont(ScreenManager.Font);
                text2Person1.SetText(Localization.String_TomEkstrom, Color.Gray);
                text2Person1.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text2Person1.Scale = new Vector2(1.5f);
                text2Person1.AddTo(creditsBack);

                UIText text3 = new UIText(_contentManager);

                text3.SetFont(ScreenManager.Font);
                text3.SetText(Localization.String_Programming, Color.White);
                text3.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text3.SetVAlign(80f, VAlignRule.TopInContainer, creditsBack);
                text3.AddTo(creditsBack);
                
                UIText text3Person1 = new UIText(_contentManager);

                text3Person1.SetFont(ScreenManager.Font);
                text3Person1.SetText(Localization.String_TomEkstrom, Color.Gray);
                text3Person1.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text3Person1.Scale = new Vector2(1.5f);
                text3Person1.AddTo(creditsBack);

                UIText text5 = new UIText(_contentManager);

                text5.SetFont(ScreenManager.Font);
                // Up to here the headings run left, right, left, right. The ones that follow keep
                // the same order, ending with the localization heading on the right.
                text5.SetText(Localization.String_ServerProgramming, Color.White);
                text5.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text5.SetVAlign(80f, VAlignRule.TopInContainer, creditsBack);
                text5.AddTo(creditsBack);
                
                UIText text5Person1 = new UIText(_contentManager);

                text5Person1.SetFont(ScreenManager.Font);
                text5Person1.SetText(Localization.String_KariJakobsson, Color.Gray);
                text5Person1.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text5Person1.Scale = new Vector2(1.5f);
                text5Person1.AddTo(creditsBack);

                UIText text4 = new UIText(_contentManager);

                text4.SetFont(ScreenManager.Font);
                text4.SetText(Localization.String_Graphics, Color.White);
                // This is the only heading with the SplitLines layout, so its localized text can
                // break over several lines where the other headings stay on one.
                text4.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines);
                text4.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text4.SetVAlign(80f, VAlignRule.TopInContainer, creditsBack);
                text4.AddTo(creditsBack);
                
                UIText text4Person1 = new UIText(_contentManager);

                text4Person1.SetFont(ScreenManager.Font);
                text4Person1.SetText(Localization.String_TomEkstrom, Color.Gray);
                text4Person1.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text4Person1.Scale = new Vector2(1.5f);
                text4Person1.AddTo(creditsBack);

                UIText text6 = new UIText(_contentManager);

                text6.SetFont(ScreenManager.Font);
                text6.SetText(Localization.String_Music, Color.White);
                text6.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text6.SetVAlign(80f, VAlignRule.TopInContainer, creditsBack);
                text6.AddTo(creditsBack);
                
                UIText text6Person1 = new UIText(_contentManager);

                text6Person1.SetFont(ScreenManager.Font);
                // Three names follow this heading, each as a separate UIText. Adding a credit
                // means adding another element between this heading and the next, with the
                // heading's alignment and scale 1.5.
                text6Person1.SetText(Localization.String_BjornLynne, Color.Gray);
                text6Person1.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text6Person1.Scale = new Vector2(1.5f);
                text6Person1.AddTo(creditsBack);
                
                UIText text6Person2 = new UIText(_contentManager);

                text6Person2.SetFont(ScreenManager.Font);
                text6Person2.SetText(Localization.String_JaakkoArvilommi, Color.Gray);
                text6Person2.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text6Person2.Scale = new Vector2(1.5f);
                text6Person2.AddTo(creditsBack);
                
                UIText text6Person3 = new UIText(_contentManager);

                text6Person3.SetFont(ScreenManager.Font);
                text6Person3.SetText(Localization.String_FilippoVicarelli, Color.Gray);
                text6Person3.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text6Person3.Scale = new Vector2(1.5f);
                text6Person3.AddTo(creditsBack);

                UIText text7 = new UIText(_contentManager);

                text7.SetFont(ScreenManager.Font);
                text7.SetText(Localization.String_Sounds, Color.White);
                text7.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text7.SetVAlign(80f, VAlignRule.TopInContainer, creditsBack);
                text7.AddTo(creditsBack);
                
                UIText text7Person1 = new UIText(_contentManager);

                text7Person1.SetFont(ScreenManager.Font);
                text7Person1.SetText(Localization.String_TomEkstrom, Color.Gray);
                text7Person1.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text7Person1.Scale = new Vector2(1.5f);
                text7Person1.AddTo(creditsBack);
                
                UIText text7Person2 = new UIText(_contentManager);

                text7Person2.SetFont(ScreenManager.Font);
                text7Person2.SetText(Localization.String_JaakkoArvilommi, Color.Gray);
                text7Person2.SetHAlign(HAlignRule.LeftInContainer, creditsBack);
                text7Person2.Scale = new Vector2(1.5f);
                text7Person2.AddTo(creditsBack);

                UIText text8 = new UIText(_contentManager);

                text8.SetFont(ScreenManager.Font);
                // Last section: the localization credits. Each translator takes a pair of lines: a
                // name at scale 1.5, then a bracketed language at scale 1.0 with a -8 offset. All
                // lines of the section are right-aligned and use the SplitLines layout.
                text8.SetText(Localization.String_Localization, Color.White);
                text8.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8.SetVAlign(80f, VAlignRule.TopInContainer, creditsBack);
                text8.AddTo(creditsBack);
                
                UIText text8Person1 = new UIText(_contentManager);

                text8Person1.SetFont(ScreenManager.Font);
                text8Person1.SetText(Localization.String_TomEkstrom, Color.Gray);
                text8Person1.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                // SplitLines takes two extra floats here, 0 and 32, which are passed straight to
                // UIText. Every language line in this section uses the same pair.
                text8Person1.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person1.Scale = new Vector2(1.5f);
                text8Person1.AddTo(creditsBack);
                
                UIText text8Person2 = new UIText(_contentManager);

                text8Person2.SetFont(ScreenManager.Font);
                // The first name covers three languages. String_Brackets3 gets three language
                // names as {0}, {1} and {2}, while every other name gets String_Brackets1 with one
                // language. A Brackets3 pattern with fewer placeholders drops languages, and one
                // that refers to {3} or higher throws FormatException.
                text8Person2.SetText(String.Format(Localization.String_Brackets3, Localization.String_English, Localization.String_Finnish, Localization.String_Swedish), Color.Gray);
                text8Person2.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person2.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person2.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person2.Scale = new Vector2(1.0f);
                text8Person2.AddTo(creditsBack);
                
                UIText text8Person3 = new UIText(_contentManager);

                text8Person3.SetFont(ScreenManager.Font);
                text8Person3.SetText(Localization.String_SergejLogis, Color.Gray);
                text8Person3.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person3.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person3.Scale = new Vector2(1.5f);
                text8Person3.AddTo(creditsBack);
                
                UIText text8Person4 = new UIText(_contentManager);

                text8Person4.SetFont(ScreenManager.Font);
                // Single-language form: String_Brackets1 puts one localized language name into its
                // {0}.
                text8Person4.SetText(String.Format(Localization.String_Brackets1, Localization.String_Lithuanian), Color.Gray);
                text8Person4.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person4.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person4.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person4.Scale = new Vector2(1.0f);
                text8Person4.AddTo(creditsBack);
                
                UIText text8Person5 = new UIText(_contentManager);

                text8Person5.SetFont(ScreenManager.Font);
                text8Person5.SetText(Localization.String_MarioJovic, Color.Gray);
                text8Person5.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person5.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person5.Scale = new Vector2(1.5f);
                text8Person5.AddTo(creditsBack);
                
                UIText text8Person6 = new UIText(_contentManager);

                text8Person6.SetFont(ScreenManager.Font);
                text8Person6.SetText(String.Format(Localization.String_Brackets1, Localization.String_Serbian), Color.Gray);
                text8Person6.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person6.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person6.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person6.Scale = new Vector2(1.0f);
                text8Person6.AddTo(creditsBack);
                
                UIText text8Person7 = new UIText(_contentManager);

                text8Person7.SetFont(ScreenManager.Font);
                text8Person7.SetText(Localization.String_HenkDeHauw, Color.Gray);
                text8Person7.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person7.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person7.Scale = new Vector2(1.5f);
                text8Person7.AddTo(creditsBack);
                
                UIText text8Person8 = new UIText(_contentManager);

                text8Person8.SetFont(ScreenManager.Font);
                // Language lines carry no name of their own. Each must be added directly after its
                // name line, because the vertical flow shows children in the order they were
                // added.
                text8Person8.SetText(String.Format(Localization.String_Brackets1, Localization.String_Dutch), Color.Gray);
                text8Person8.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person8.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person8.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person8.Scale = new Vector2(1.0f);
                text8Person8.AddTo(creditsBack);
                
                UIText text8Person9 = new UIText(_contentManager);

                text8Person9.SetFont(ScreenManager.Font);
                text8Person9.SetText(Localization.String_TiagoCorreia, Color.Gray);
                text8Person9.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person9.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person9.Scale = new Vector2(1.5f);
                text8Person9.AddTo(creditsBack);
                
                UIText text8Person10 = new UIText(_contentManager);

                text8Person10.SetFont(ScreenManager.Font);
                text8Person10.SetText(String.Format(Localization.String_Brackets1, Localization.String_Portuguese), Color.Gray);
                text8Person10.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person10.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person10.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person10.Scale = new Vector2(1.0f);
                text8Person10.AddTo(creditsBack);

                UIText text8Person11 = new UIText(_contentManager);

                text8Person11.SetFont(ScreenManager.Font);
                text8Person11.SetText(Localization.String_JoergHantschel, Color.Gray);
                text8Person11.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person11.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person11.Scale = new Vector2(1.5f);
                text8Person11.AddTo(creditsBack);
                
                UIText text8Person12 = new UIText(_contentManager);

                text8Person12.SetFont(ScreenManager.Font);
                text8Person12.SetText(String.Format(Localization.String_Brackets1, Localization.String_German), Color.Gray);
                text8Person12.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person12.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person12.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person12.Scale = new Vector2(1.0f);
                text8Person12.AddTo(creditsBack);
                
                UIText text8Person13 = new UIText(_contentManager);

                text8Person13.SetFont(ScreenManager.Font);
                text8Person13.SetText(Localization.String_XiaoliChen, Color.Gray);
                text8Person13.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person13.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person13.Scale = new Vector2(1.5f);
                text8Person13.AddTo(creditsBack);
                
                UIText text8Person14 = new UIText(_contentManager);

                text8Person14.SetFont(ScreenManager.Font);
                // This label is built like the others. Nothing here depends on the "zh" check that
                // chose the social button.
                text8Person14.SetText(String.Format(Localization.String_Brackets1, Localization.String_Chinese), Color.Gray);
                text8Person14.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person14.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person14.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person14.Scale = new Vector2(1.0f);
                text8Person14.AddTo(creditsBack);

                UIText text8Person15 = new UIText(_contentManager);

                text8Person15.SetFont(ScreenManager.Font);
                text8Person15.SetText(Localization.String_MariaZilberman, Color.Gray);
                text8Person15.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                // From this name line on, name lines pass 0 and 0 to SplitLines instead of 0 and
                // 32. Their language lines keep 0 and 32.
                text8Person15.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 0f);
                text8Person15.Scale = new Vector2(1.5f);
                text8Person15.AddTo(creditsBack);
                
                UIText text8Person16 = new UIText(_contentManager);

                text8Person16.SetFont(ScreenManager.Font);
                text8Person16.SetText(String.Format(Localization.String_Brackets1, Localization.String_Russian), Color.Gray);
                text8Person16.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person16.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person16.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person16.Scale = new Vector2(1.0f);
                text8Person16.AddTo(creditsBack);

                UIText text8Person17 = new UIText(_contentManager);

                text8Person17.SetFont(ScreenManager.Font);
                text8Person17.SetText(Localization.String_VojtechVilimec, Color.Gray);
                text8Person17.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person17.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 0f);
                text8Person17.Scale = new Vector2(1.5f);
                text8Person17.AddTo(creditsBack);
                
                UIText text8Person18 = new UIText(_contentManager);

                text8Person18.SetFont(ScreenManager.Font);
                text8Person18.SetText(String.Format(Localization.String_Brackets1, Localization.String_Czech), Color.Gray);
                text8Person18.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person18.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person18.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person18.Scale = new Vector2(1.0f);
                text8Person18.AddTo(creditsBack);
                
                UIText text8Person19 = new UIText(_contentManager);

                text8Person19.SetFont(ScreenManager.Font);
                text8Person19.SetText(Localization.String_LucaPatera, Color.Gray);
                text8Person19.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person19.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 0f);
                text8Person19.Scale = new Vector2(1.5f);
                text8Person19.AddTo(creditsBack);
                
                UIText text8Person20 = new UIText(_contentManager);

                text8Person20.SetFont(ScreenManager.Font);
                text8Person20.SetText(String.Format(Localization.String_Brackets1, Localization.String_Italian), Color.Gray);
                text8Person20.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person20.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person20.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person20.Scale = new Vector2(1.0f);
                // Each language line ends on AddTo, like the name lines. Until AddTo is called the
                // element is built but not part of the scrolling list.
                text8Person20.AddTo(creditsBack);

                UIText text8Person21 = new UIText(_contentManager);

                text8Person21.SetFont(ScreenManager.Font);
                text8Person21.SetText(Localization.String_JuhaPatrikHovikoski, Color.Gray);
                text8Person21.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person21.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 0f);
                text8Person21.Scale = new Vector2(1.5f);
                text8Person21.AddTo(creditsBack);
                
                UIText text8Person22 = new UIText(_contentManager);

                text8Person22.SetFont(ScreenManager.Font);
                text8Person22.SetText(String.Format(Localization.String_Brackets1, Localization.String_Spanish), Color.Gray);
                text8Person22.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person22.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person22.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person22.Scale = new Vector2(1.0f);
                text8Person22.AddTo(creditsBack);

                UIText text8Person23 = new UIText(_contentManager);

                text8Person23.SetFont(ScreenManager.Font);
                text8Person23.SetText(Localization.String_AlexandrosKazazis, Color.Gray);
                text8Person23.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person23.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 0f);
                text8Person23.Scale = new Vector2(1.5f);
                text8Person23.AddTo(creditsBack);
                
                UIText text8Person24 = new UIText(_contentManager);

                text8Person24.SetFont(ScreenManager.Font);
                text8Person24.SetText(String.Format(Localization.String_Brackets1, Localization.String_Greek), Color.Gray);
                text8Person24.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person24.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person24.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person24.Scale = new Vector2(1.0f);
                text8Person24.AddTo(creditsBack);

                UIText text8Person25 = new UIText(_contentManager);

                text8Person25.SetFont(ScreenManager.Font);
                text8Person25.SetText(Localization.String_AliPerkun, Color.Gray);
                text8Person25.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person25.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 0f);
                text8Person25.Scale = new Vector2(1.5f);
                text8Person25.AddTo(creditsBack);
                
                UIText text8Person26 = new UIText(_contentManager);

                text8Person26.SetFont(ScreenManager.Font);
                text8Person26.SetText(String.Format(Localization.String_Brackets1, Localization.String_Turkish), Color.Gray);
                text8Person26.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person26.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person26.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person26.Scale = new Vector2(1.0f);
                text8Person26.AddTo(creditsBack);
                
                UIText text8Person27 = new UIText(_contentManager);

                text8Person27.SetFont(ScreenManager.Font);
                text8Person27.SetText(Localization.String_LottaArvilommi, Color.Gray);
                text8Person27.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person27.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 0f);
                text8Person27.Scale = new Vector2(1.5f);
                text8Person27.AddTo(creditsBack);
                
                UIText text8Person28 = new UIText(_contentManager);

                text8Person28.SetFont(ScreenManager.Font);
                // Last child of the list. A new section added after it would start on the left,
                // which keeps the alternation after the right-aligned localization section.
                text8Person28.SetText(String.Format(Localization.String_Brackets1, Localization.String_French), Color.Gray);
                text8Person28.SetHAlign(HAlignRule.RightInContainer, creditsBack);
                text8Person28.SetVAlign(-8f, VAlignRule.TopInContainer, creditsBack);
                text8Person28.SetTextLayout(Renlevan.UIText.UITextLayout.SplitLines, 0f, 32f);
                text8Person28.Scale = new Vector2(1.0f);
                text8Person28.AddTo(creditsBack);
            }
        }

        /// <summary>
        /// Runs the base cancel handling, then sends MenuItem.Cancel through SendClientEvent, and
        /// only then calls ExitScreen. Listeners receive the cancel event before the screen starts
        /// to close.
        /// </summary>
        protected override void OnCancel()
        {
            base.OnCancel();
            SendClientEvent(MenuEvent.MenuItem.Cancel);
            
            ExitScreen();
        }

        /// <summary>
        /// Every tap handler makes the same _audioPolicy.PlaySound call with _buttonSound before
        /// calling the launcher, so the sound is requested before control passes to the launched
        /// target.
        /// </summary>
        protected void FbButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);

            PlatformSupport.Launcher.LaunchApp(PlatformSupport.LauncherAppType.Facebook);
        }

        protected void TwitterButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);

            PlatformSupport.Launcher.LaunchApp(PlatformSupport.LauncherAppType.Twitter);
        }

        /// <summary>
        /// Reached only from the left-slot button built when the culture name begins with "zh".
        /// </summary>
        protected void WeiboButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);

            PlatformSupport.Launcher.LaunchApp(PlatformSupport.LauncherAppType.Weibo);
        }

        protected void FeedbackButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);

            // Puts the player id, requested from the back-end manager with false, into the email
            // launcher. This is the only read of _backEndManager, so it needs a fresh Activate to
            // have set that field on this instance.
            PlatformSupport.Launcher.LaunchEMail(_backEndManager.Azure_GetPlayerId(false));
        }

        /// <summary>
        /// Same sound-then-launch sequence as the other handlers, with the Web launcher target.
        /// </summary>
        protected void WebButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);

            PlatformSupport.Launcher.LaunchApp(PlatformSupport.LauncherAppType.Web);
        }

        /// <summary>
        /// Handles the right-most button of the row, which anchors the email and Twitter buttons,
        /// and opens the Rating target.
        /// </summary>
        protected void RatingButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);

            PlatformSupport.Launcher.LaunchApp(PlatformSupport.LauncherAppType.Rating);
        }
    }
}
