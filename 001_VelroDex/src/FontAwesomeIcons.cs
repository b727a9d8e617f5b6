namespace VelroDex;

/// <summary>
/// Font Awesome glyphs that Resources/Styles/Styles.xaml reads through x:Static; the code points are
/// the ones App.xaml gives for the same icons.
/// </summary>
public static class FontAwesomeIcons
{
    public const string Cog = "\uf013";
    public const string InfoCircle = "\uf05a";
    public const string QuestionCircle = "\uf059";
    public const string Sort = "\uf160";
    public const string Envelope = "\uf0e0";
    public const string ChevronLeft = "\uf053";
    public const string Home = "\uf015";
    public const string FilePdf = "\uf1c1";
    public const string CheckSquare = "\uf14a";
    public const string BookOpen = "\uf518";
    public const string ShoppingCart = "\uf07a";
    public const string Contact = "\uf2bb";
    public const string Industry = "\uf275";
    public const string XMark = "\uf00d";
}
