/*
 * Tells TechTreeUpdateEvent listeners whether a level went up or the highlight became available.
 */
using System;

namespace AI
{
    public class TechTreeUpdateArgs : EventArgs
    {
        public enum UpdateTypes { LevelUp, HUDHighlightAvailable };

        public UpdateTypes Type { get; set; }
    }
}
