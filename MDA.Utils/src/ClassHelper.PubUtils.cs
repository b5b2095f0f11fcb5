/*
 * Splits a string into symbol, number, quoted-string and one-character separator tokens for the
 * tag substitution code, and carries a tag name to a GettingVar handler and its value back.
 * TSingleParser keeps a one-character lookahead c at index Pos, and setting Text resets that
 * cursor, so it must happen before NextToken. Each NextToken records PrePos and moves Pos past one
 * token, so TokenStr is the text between them. Bookmarks save and restore that cursor, and
 * LinqList presents a non-generic sequence as a typed one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Welroren.MDA.Utils
{

    public class TStrTagArgs : EventArgs
    {
        private string FName;
        private string FValue;

        /// <summary>
        /// Called once per tag before the handler runs. Resetting Value to null is how callers tell
        /// that no handler supplied a value, and in that case they emit Name instead.
        /// </summary>
        public void Init(string name)
        {
            FName = name;
            FValue = null;
        }

        public string Name
        {
            get { return FName; }
        }

        public string Value
        {
            get { return FValue; }
            set { FValue = value; }
        }
    }

    public class TSingleParser
    {
        public TSingleParser()
        {
        }

        /// <summary>
        /// With false, whitespace and control characters come back as one-character tkSepa tokens,
        /// so the tokens cover the input without gaps.
        /// </summary>
        public TSingleParser(bool ignoreCtrlChar)
        {
            FIgnoreCtrlChar = ignoreCtrlChar;
        }

        public TSingleParser(string text)
        {
            this.Text = text;
        }

        public bool IgnoreCtrlChar
        {
            get { return FIgnoreCtrlChar; }
            set { FIgnoreCtrlChar = value; }
        }

        /// <summary>
        /// Past the end, c becomes '\0', which NextToken treats as end of input, so a '\0' inside
        /// the text also ends tokenizing there.
        /// </summary>
        private void Next()
        {
            if ((Pos = Pos + 1) < FLen)
                c = FText[Pos];
            else
                c = '\0';
        }

        /// <summary>
        /// Classifies by the first character: a letter, '_' or a char above 127 starts a symbol, a
        /// digit starts a number, a quote starts a string, and anything else is a one-char
        /// separator. For "ab 12" with control chars ignored, this yields tkSymbol "ab", tkNumber
        /// "12", then tkEof with an empty TokenStr.
        /// </summary>
        public TSingleToken NextToken()
        {
            if (FIgnoreCtrlChar)
            {
                while (c > '\0' && c <= ' ')
                    Next();
            }
            PrePos = Pos;
            if (c == '\0')
                FToken = TSingleToken.tkEof;
            else
                if (Char.IsLetter(c) || c == '_' || c < '\0' || c > (Char)127)
                {
                    Next();
                    while (Char.IsLetterOrDigit(c) || c == '_' || c < '\0' || c > (Char)127)
                        Next();
                    FToken = TSingleToken.tkSymbol;
                }
                else
                    if (c >= '0' && c <= '9')
                    {
                        Next();
                        // Any leading digit followed by x or X switches to hex, so "0x1F" and
                        // "7x1F" are each read as one number token.
                        if (c == 'X' || c == 'x')
                        {
                            Next();
                            while (c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f')
                                Next();
                        }
                        else
                        {
                            // A sign is accepted only right after E or e, so "1e-5" is one token
                            // while "1-5" splits into "1", "-" and "5".
                            while (c >= '0' && c <= '9' || c == '.' || c == 'E' || c == 'e' || (c == '+' || c == '-') && (FText[Pos - 1] == 'E' || FText[Pos - 1] == 'e'))
                                Next();
                        }
                        FToken = TSingleToken.tkNumber;
                    }
                    else
                        if (c == '\'' || c == '\"')
                        {
                            char quotec = c;
                            Next();
                            while (true)
                            {
                                if (c == '\0')
                                    TUtility.TrigFalse("missing right quoted char");
                                // A doubled quote is read as an escaped quote and scanning goes
                                // on, while a single one ends the string. TokenStr keeps both
                                // enclosing quotes, so "'it''s'" gives a token of all seven
                                // characters.
                                if (c == quotec)
                                {
                                    Next();
                                    if (c != quotec)
                                        break;
                                }
                                Next();
                            }
                            FToken = TSingleToken.tkString;
                        }
                        else
                        {
                            Next();
                            FToken = TSingleToken.tkSepa;
                        }
            return FToken;
        }

        private class TParseBookmark
        {
            internal char c;
            internal int Pos;
            internal int PrePos;
            internal TSingleToken Token;

        }

        /// <summary>
        /// Captures the cursor but not the text, so GotoBookmark only makes sense while the same
        /// Text is loaded.
        /// </summary>
        public object GetBookmark()
        {
            TParseBookmark bookmark = new TParseBookmark();
            bookmark.Pos = this.Pos;
            bookmark.PrePos = this.PrePos;
            bookmark.Token = this.FToken;
            bookmark.c = this.c;
            return bookmark;
        }

        /// <summary>
        /// The argument must come from GetBookmark; any other object casts to null and the first
        /// field access throws.
        /// </summary>
        public void GotoBookmark(object bookmark)
        {
            TParseBookmark parseBookmark = bookmark as TParseBookmark;
            this.Pos = parseBookmark.Pos;
            this.PrePos = parseBookmark.PrePos;
            this.FToken = parseBookmark.Token;
            this.c = parseBookmark.c;
        }

        private string FText;
        private int FLen;
        private int Pos;
        private int PrePos;
        private char c;
        private TSingleToken FToken;
        private bool FIgnoreCtrlChar = true;

        public int Position
        {
            get { return Pos; }
        }

        public TSingleToken Token
        {
            get { return FToken; }
        }

        public string TokenStr
        {
            get { return FText.Substring(PrePos, Pos - PrePos); }
        }

        public string Text
        {
            set
            {
                FText = value;
                FLen = FText.Length;
                // Starting at -1 lets the following Next land on index 0 and load the first
                // character. An empty string leaves c as '\0', so the first token is tkEof.
                Pos = -1;
                FToken = TSingleToken.tkEof;
                Next();
            }
            get { return FText; }
        }

        public string GetTokenStr(TSingleToken token)
        {
            if (FToken != token)
                TUtility.TrigFalse("token not expected");
            return this.TokenStr;
        }

        public string GetNextTokenStr(TSingleToken token)
        {
            NextToken();
            return GetTokenStr(token);
        }

        public void CheckToken(TSingleToken token, string tokenStr)
        {
            if (FToken != token)
                TUtility.TrigFalse("token not expected");
            if (!TStringHelper.Equal(tokenStr, this.TokenStr))
                TUtility.TrigFalse("tokenstr not expected");
        }

        public void CheckNextToken(TSingleToken token, string tokenStr)
        {
            NextToken();
            CheckToken(token, tokenStr);
        }
    }

    public delegate bool TLinqItemEqual<T1, T2>(T1 x, T2 y);

    /// <summary>
    /// Casts each element of the wrapped non-generic sequence to T lazily during enumeration, so an
    /// element of the wrong type fails only when it is reached.
    /// </summary>
    public class LinqList<T> : IEnumerable<T>
    {
        public LinqList(IEnumerable items)
        {
            this.items = items;
        }
        private IEnumerable items;

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            IEnumerable<T> items = this;
            return items.GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (T item in items)
                yield return item;
        }
    }
}
