// Stand-in for the host's text entry (dalviren.panel.MainPanel): the panel the game shows for the
// park's name, answered from the Player's `text` command or a test's Answer.
using System;
using System.Collections.Generic;
using bririlin.unity.ui;

namespace dalviren.panel
{
    /// <summary>
    /// Text entry panel (title + a field prefilled with the default text). The text comes from
    /// the player's input through Answer(); null is a cancel, "" keeps the default text.
    /// Show delivers a queued answer at once, else the panel waits and the next Answer delivers.
    /// </summary>
    public class MainPanel
    {
        private static readonly Queue<string> answers_ = new Queue<string>();
        private static MainPanel waiting_ = null;

        public string DefaultText { get; private set; }
        private Action<string> callback_;

        public MainPanel(string title, string defaultText)
        {
            DefaultText = defaultText == null ? string.Empty : defaultText;
        }

        /// <summary>The panel waiting for an answer, or null.</summary>
        public static MainPanel Waiting
        {
            get { return waiting_; }
        }

        /// <summary>Answers the waiting panel, or queues the answer for the next Show.</summary>
        public static void Answer(string text)
        {
            MainPanel p = waiting_;
            if (p == null)
            {
                answers_.Enqueue(text);
                return;
            }
            waiting_ = null;
            p.Deliver(text);
        }

        /// <summary>Drops the queued answers and the waiting panel.</summary>
        public static void Clear()
        {
            answers_.Clear();
            waiting_ = null;
        }

        public void Show(Canvas canvas, Action<string> callback)
        {
            callback_ = callback;
            if (answers_.Count > 0)
            {
                Deliver(answers_.Dequeue());
                return;
            }
            waiting_ = this;
        }

        private void Deliver(string text)
        {
            if (text != null && text.Length == 0)
            {
                text = DefaultText;
            }
            if (callback_ != null)
            {
                callback_(text);
            }
        }
    }
}
