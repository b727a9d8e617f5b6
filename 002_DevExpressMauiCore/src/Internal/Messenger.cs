using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Delivers a message to every action registered for its type. Recipients are held weakly:
	/// once a recipient is collected its actions are gone too.
	/// </summary>
	public class Messenger {
		public static Messenger Default { get; } = new Messenger();
		readonly ConditionalWeakTable<object, List<Delegate>> recipients = new ConditionalWeakTable<object, List<Delegate>>();
		public void Register<TMessage>(object recipient, Action<TMessage> action) {
			lock(recipients)
				recipients.GetOrCreateValue(recipient).Add(action);
		}
		public void Send<TMessage>(TMessage message) {
			List<Action<TMessage>> actions;
			lock(recipients)
				actions = recipients.SelectMany(x => x.Value).OfType<Action<TMessage>>().ToList();
			foreach(var action in actions)
				action(message);
		}
	}
}
