// Stands in for Android's android.text.InputTypes (Mono.Android): the kind of text a field takes.
namespace Android.Text
{
    [System.Flags]
    public enum InputTypes
    {
        ClassText = 1,
        TextVariationPassword = 128,
        TextFlagCapCharacters = 4096,
    }
}
