using System;

namespace LanvoLia.Model
{
    public enum UIType
    {
        Label,
        ProgressBar
    }

    public class UpdateUIEventArgs : EventArgs
    {
        public UpdateUIEventArgs(UIType controlType, int progressPos, string description)
        {
            UIControlType = controlType;
            ProgressPos = progressPos;
            Description = description;
        }

        public UIType UIControlType { get; private set; }

        public int ProgressPos { get; private set; }

        public string Description { get; private set; }
    }
}
