/*
 * Pairs a menu action with the text shown for its key.
 */
using System;

namespace invoice_manager
{
    class MenuItem
    {
        public MenuAction Handler;
        public String desc;
    }
}
