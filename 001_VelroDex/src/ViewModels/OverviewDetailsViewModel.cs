namespace VelroDex.ViewModels;

/// <summary>
/// Registered by MauiProgram; nothing says what it holds.
/// </summary>
public class OverviewDetailsViewModel
{
}
