using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Holds the current visual state; each SetState hands the old and new state to the change
	/// callback, even when they are equal, so changed colours are applied again.
	/// </summary>
	public class DXVisualStateConnector<T> {
		readonly Func<T, T, bool, Task> changeState;
		readonly Action stop;
		public DXVisualStateConnector(T state, Func<T, T, bool, Task> changeState, Action stop) {
			State = state;
			this.changeState = changeState;
			this.stop = stop;
		}
		public T State { get; private set; }
		public void SetState(T state, bool useAnimation) {
			var ov = State;
			State = state;
			var task = changeState(ov, state, useAnimation);
			if(task.IsFaulted)
				task.GetAwaiter().GetResult();
		}
		public void Stop() {
			stop();
		}
	}
	public static class DXVisualStateConnector {
		/// <summary>
		/// Runs MAUI's animation under name. An element with no animation manager (no handler, as
		/// without a platform) gets the final frame at once and the task completes.
		/// </summary>
		public static Task Animate(IAnimatable owner, string name, Action<double> callback, uint rate, uint length, Easing easing) {
			if(!HasAnimationManager(owner)) {
				callback(1d);
				return Task.CompletedTask;
			}
			var completion = new TaskCompletionSource<bool>();
			owner.Animate(name, callback, rate, length, easing, (x, cancelled) => completion.TrySetResult(cancelled));
			return completion.Task;
		}
		public static double Interpolate(double from, double to, double x) => from * (1 - x) + to * x;
		public static Color Interpolate(Color from, Color to, double x) {
			return new Color(
				(float)Interpolate(from.Red, to.Red, x),
				(float)Interpolate(from.Green, to.Green, x),
				(float)Interpolate(from.Blue, to.Blue, x),
				(float)Interpolate(from.Alpha, to.Alpha, x));
		}
		static bool HasAnimationManager(IAnimatable owner) {
			for(var element = owner as Element; element != null; element = element.Parent)
				if(element.Handler?.MauiContext is IMauiContext context)
					return context.Services.GetService(typeof(IAnimationManager)) != null;
			return false;
		}
	}
}
