/*
 * Kinds of token found when splitting HTML text, from tag delimiters and names to text, comments
 * and end of input.
 */
namespace GALVETIX.Controls.Html
{
    internal enum HtmlTokenType
    {
        OpeningTagStart,

        ClosingTagStart,

        TagEnd,

        EmptyTagEnd,

        EqualSign,

        Name,

        Atom,

        Text,

        Comment,

        EOF,
    }
}
