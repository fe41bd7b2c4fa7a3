/*
 * Holds the process-wide run mode, desk list form, desk handler and plugin handler in static
 * properties. Each property accepts one assignment and throws on any later one. Startup code sets
 * them once, and other code reads them from anywhere afterwards. Reading before the set yields
 * Undefined or null.
 */
using System;

namespace SoftDesk
{
    public static class ContextManager
    {
        private static ESoftDeskMode myMode = ESoftDeskMode.Undefined;
        public static ESoftDeskMode Mode
        {
            get { return myMode; }
            set 
            {
                // Undefined is what marks the mode as unset, so assigning Undefined leaves it open
                // for one more assignment.
                if (myMode == ESoftDeskMode.Undefined)
                    myMode = value;
                else
                    throw new Exception("SoftDeskMode already set");
            }
        }

        private static DeskHandlerForm myDeskHandlerForm = null;
        public static DeskHandlerForm DeskHandlerForm
        {
            get { return myDeskHandlerForm; }
            set
            {
                // Assigning null while the slot is still null changes nothing and keeps it open.
                // The form's constructor fills this slot, so building a second form throws.
                if (myDeskHandlerForm == null)
                    myDeskHandlerForm = value;
                else
                    throw new Exception("DeskHandlerForm already set");
            }
        }

        private static DeskHandler myDeskHandler = null;
        public static DeskHandler DeskHandler
        {
            get { return myDeskHandler; }
            set
            {
                if (myDeskHandler == null)
                    myDeskHandler = value;
                else
                    throw new Exception("DeskHandler already set");
            }
        }

        private static PluginHandler myPluginHandler = null;
        public static PluginHandler PluginHandler
        {
            get { return myPluginHandler; }
            set
            {
                if (myPluginHandler == null)
                    myPluginHandler = value;
                else
                    throw new Exception("PluginHandler already set");
            }
        }
    }
}
