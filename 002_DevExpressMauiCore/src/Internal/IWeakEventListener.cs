/*
 * Contract for receiving events routed through a weak-event manager, which is identified by its
 * Type.
 */
using System;
namespace DevExpress.Maui.Core.Internal {
	public interface IWeakEventListener {
		bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e);
	}
}
