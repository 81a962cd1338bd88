/*
 * Action group lookup by type or name; each lookup returns null.
 */
using System;

namespace Stetic
{
	internal class ActionGroups
	{
		public static Gtk.ActionGroup GetActionGroup (Type type)
		{
			return GetActionGroup (type.FullName);
		}

		public static Gtk.ActionGroup GetActionGroup (string name)
		{
			return null;
		}
	}
}
