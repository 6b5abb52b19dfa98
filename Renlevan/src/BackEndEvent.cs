using System;

namespace Renlevan
{
    #region CLASS BackEndEvent

    /// <summary>
    /// What a back end request ended in: its Ok or Fail member, with the reply's data (or the error
    /// text for a Fail).
    /// </summary>
    public class BackEndEvent : EventArgs
    {
        public BackEndEventType EventType;
        public object EventData;

        public BackEndEvent()
        {
        }
    }

    #endregion CLASS BackEndEvent

    #region CLASS WebEventArgs

    /// <summary>
    /// The outcome of one web request: the request it answers (its Ok member), the text of the
    /// reply, or the error text when there was no usable reply.
    /// </summary>
    public class WebEventArgs : EventArgs
    {
        public BackEndEventType EventType;
        public string Text;
        public string Error;

        public WebEventArgs(BackEndEventType eventType)
        {
            EventType = eventType;
        }
    }

    #endregion CLASS WebEventArgs
}
