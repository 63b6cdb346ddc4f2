// Stand-in for the Steam client API: images, Steam Deck detection and the gamepad text input.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUtils
    {
        private static readonly List<(uint width, uint height, byte[] rgba)> images = new List<(uint, uint, byte[])>();
        private static bool textInputOpen;
        private static uint textCharMax;
        private static string enteredText;

        internal static int AddImage(uint width, uint height, byte[] rgba)
        {
            images.Add((width, height, rgba));
            return images.Count;
        }

        public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
        {
            bool known = iImage > 0 && iImage <= images.Count;
            pnWidth = known ? images[iImage - 1].width : 0;
            pnHeight = known ? images[iImage - 1].height : 0;
            return known;
        }

        public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize)
        {
            if (iImage <= 0 || iImage > images.Count)
                return false;
            byte[] rgba = images[iImage - 1].rgba;
            if (nDestBufferSize < rgba.Length || pubDest.Length < rgba.Length)
                return false;
            Array.Copy(rgba, pubDest, rgba.Length);
            return true;
        }

        public static bool IsSteamRunningOnSteamDeck()
        {
            // Always false here; Steam gives true on a Steam Deck.
            return false;
        }

        public static bool ShowGamepadTextInput(EGamepadTextInputMode eInputMode, EGamepadTextInputLineMode eLineInputMode, string pchDescription, uint unCharMax, string pchExistingText)
        {
            // Ignores mode, description and existing text, which Steam shows in its overlay.
            textInputOpen = true;
            textCharMax = unCharMax;
            return true;
        }

        public static uint GetEnteredGamepadTextLength()
        {
            return (uint)(enteredText?.Length ?? 0);
        }

        public static bool GetEnteredGamepadTextInput(out string pchText, uint cchText)
        {
            pchText = enteredText == null ? "" : enteredText.Substring(0, (int)Math.Min(cchText, (uint)enteredText.Length));
            return enteredText != null;
        }

        // Host call: types the text into the open input, which then closes as submitted.
        public static void TypeGamepadText(string text)
        {
            if (!textInputOpen)
                return;
            textInputOpen = false;
            enteredText = text.Length > textCharMax ? text.Substring(0, (int)textCharMax) : text;
            SteamAPI.Queue(new GamepadTextInputDismissed_t { m_bSubmitted = true, m_unSubmittedText = (uint)enteredText.Length });
        }

        internal static void ClearGamepadText()
        {
            textInputOpen = false;
            enteredText = null;
        }
    }
}
