/*
 * Event data for a nation collection update, marking it either as the initial setup or as a
 * display refresh.
 */
using System;

namespace Models
{
    public class NationCollectionUpdateArgs : EventArgs
    {
        public enum UpdateType { Setup, RefreshDisplay } ;

        public UpdateType Type { get; set; }
    }
}
