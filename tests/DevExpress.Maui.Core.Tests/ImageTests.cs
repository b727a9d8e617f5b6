/*
 * Tests that DXImage's TintColor binding flows one way only and that UseDevExpress registers
 * DXImageHandler for DXImage on a MauiApp builder.
 */
using System.ComponentModel;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;
using Xunit;

namespace DevExpress.Maui.Core.Tests;

public class ImageTests {
	class Source : INotifyPropertyChanged {
		Color tint;
		public event PropertyChangedEventHandler PropertyChanged;
		public Color Tint { get => tint; set { tint = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Tint))); } }
	}

	[Fact]
	public void TintColorBindsOneWay() {
		var source = new Source { Tint = Colors.Red };
		var image = new DXImage { BindingContext = source };
		// TintColor stays null until a binding is set; a BindingContext alone gives nothing.
		Assert.Null(image.TintColor);
		image.SetBinding(DXImage.TintColorProperty, nameof(Source.Tint));
		Assert.Equal(Colors.Red, image.TintColor);
		image.TintColor = Colors.Blue;
		// The binding flows only from source to image: setting Blue does not reach Source.Tint.
		Assert.Equal(Colors.Red, source.Tint);
	}

	[Fact]
	public void UseDevExpressRegistersImageHandler() {
		var app = MauiApp.CreateBuilder().UseDevExpress().Build();
		var handlers = app.Services.GetRequiredService<IMauiHandlersFactory>();
		Assert.Equal(typeof(DXImageHandler), handlers.GetHandlerType(typeof(DXImage)));
	}
}
