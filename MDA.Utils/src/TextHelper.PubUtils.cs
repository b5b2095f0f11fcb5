/*
 * Replaces tagged variable names in a string with values supplied by a GettingVar handler. TStrTag
 * searches the raw text for its start and end tags. TParserTag walks the tokens of a TSingleParser
 * that keeps whitespace, matching one-character tags directly and longer tags token by token
 * through Find and Match. Each instance reuses one TStrTagArgs: every tag calls Init with the
 * name, raises GettingVar, then appends the handler's Value or, if none was set, the bare name. A
 * start tag with no end tag goes to TUtility.TrigFalse.
 */
using System;
using System.Text;

namespace Welroren.MDA.Utils
{

    public class TStrTag
    {
        public event EventHandler<TStrTagArgs> GettingVar;
        private string FStartTag;
        private string FEndTag;
        private Object FData = null;
        private TStrTagArgs FArgs = new TStrTagArgs();

        public TStrTag(string startTag, string endTag)
        {
            this.FStartTag = startTag;
            this.FEndTag = endTag;
        }

        public object Data
        {
            get { return FData; }
            set { FData = value; }
        }

        public string StartTag
        {
            get { return FStartTag; }
            set { FStartTag = value; }
        }

        public string EndTag
        {
            get { return FEndTag; }
            set { FEndTag = value; }
        }

        public string Exec(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            if (string.IsNullOrEmpty(FStartTag) || string.IsNullOrEmpty(FEndTag))
                TUtility.TrigFalse("start and end tag can't be empty");
            return Replace(text);
        }

        /// <summary>
        /// Copies the text between tags unchanged and drops the tags themselves. With tags "{" and
        /// "}" and a handler that sets Value to "1" for x, "a{x}b" becomes "a1b"; with no handler
        /// it becomes "axb".
        /// </summary>
        public string Replace(string text)
        {
            StringBuilder builder = new StringBuilder();
            int pos = 0;
            int tPos = text.IndexOf(FStartTag, pos);
            while (!(tPos == -1))
            {
                builder.Append(text.Substring(pos, tPos - pos));
                // The search for the end tag starts just after the start tag, so the name is
                // everything between them, including spaces or another start tag.
                pos = tPos + FStartTag.Length;
                int ePos = text.IndexOf(FEndTag, pos);
                if (ePos == -1)
                    TUtility.TrigFalse("can't find end tag");
                FArgs.Init(text.Substring(pos, ePos - pos));
                if (GettingVar != null)
                    GettingVar(this, FArgs);
                if (FArgs.Value == null)
                    builder.Append(FArgs.Name);
                else
                    builder.Append(FArgs.Value);
                // Scanning resumes after the end tag, so text produced by a handler is never
                // scanned again for tags.
                pos = ePos + FEndTag.Length;
                tPos = text.IndexOf(FStartTag, pos);
            }
            builder.Append(text.Substring(pos));
            return builder.ToString();
        }

        public bool HasTag(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            return text.IndexOf(FStartTag) != -1;
        }
    }

    public class TParserTag
    {
        public event EventHandler<TStrTagArgs> GettingVar;
        private string FStartTag;
        private string FEndTag;
        private Object FData = null;
        private TSingleToken FToken;
        /// <summary>
        /// Control characters are kept as tokens so that every character of the input reaches the
        /// output.
        /// </summary>
        private TSingleParser FParser = new TSingleParser(false);
        private TStrTagArgs FArgs = new TStrTagArgs();

        public TParserTag(string startTag, string endTag)
        {
            this.FStartTag = startTag;
            this.FEndTag = endTag;
        }

        public TParserTag(char startTag, char endTag)
        {
            this.FStartTag = startTag.ToString();
            this.FEndTag = endTag.ToString();
        }

        public object Data
        {
            get { return FData; }
            set { FData = value; }
        }

        /// <summary>
        /// Single-character tags match whole separator tokens, so they take the SingleExec path;
        /// any longer tag goes through MultiExec.
        /// </summary>
        public string Exec(string text)
        {
            if (FStartTag.Length == 1 && FEndTag.Length == 1)
                return SingleExec(text);
            else
                return MultiExec(text);
        }

        /// <summary>
        /// A tag is substituted only when the start tag, one symbol token and the end tag come in a
        /// row. With "$" as both tags, "$name$" is replaced, while "$a b$" is copied through
        /// unchanged.
        /// </summary>
        public string SingleExec(string text)
        {
            StringBuilder builder = new StringBuilder();
            FParser.Text = text;
            FToken = FParser.NextToken();
            while (FToken != TSingleToken.tkEof)
            {
                if (FParser.TokenStr == FStartTag)
                {
                    FToken = FParser.NextToken();
                    string varname = FParser.TokenStr;
                    if (FToken == TSingleToken.tkSymbol)
                    {
                        FToken = FParser.NextToken();
                        // When the token after the name is not the end tag, it is copied along
                        // with the start tag and name, so it is not itself examined as a new start
                        // tag.
                        if (FParser.TokenStr == FEndTag)
                        {
                            FArgs.Init(varname);
                            if (GettingVar != null)
                                GettingVar(this, FArgs);
                            if (FArgs.Value == null)
                                builder.Append(FArgs.Name);
                            else
                                builder.Append(FArgs.Value);
                        }
                        else
                            builder.Append(FStartTag + varname + FParser.TokenStr);
                    }
                    else
                    {
                        // A start tag followed by another start tag emits one of them. The
                        // continue skips the advance, so the second is examined again as a
                        // possible start.
                        if (FToken == TSingleToken.tkSepa && varname == FStartTag)
                        {
                            builder.Append(FStartTag);
                            continue;
                        }
                        else
                            builder.Append(FStartTag + varname);
                    }
                    if (FToken == TSingleToken.tkEof)
                        break;
                }
                else
                    builder.Append(FParser.TokenStr);
                FToken = FParser.NextToken();
            }
            return builder.ToString();
        }

        /// <summary>
        /// Reads tokens while they spell out patter, one token per pattern character, and returns
        /// true with the parser just past it. On a mismatch, the pending matched text plus the
        /// current token goes to strs, except any tail that could still begin patter; if no tail
        /// survives, it returns false after consuming that one token. For "&lt;%" and input
        /// "&lt;&lt;%", the first "&lt;" is written out, and the second "&lt;" with "%" completes
        /// the match.
        /// </summary>
        private bool Find(string patter, StringBuilder strs)
        {
            int pos = 0, n = -1;
            while (true)
            {
                string temp = FParser.TokenStr;
                if (temp.Length <= (patter.Length - pos) && temp == patter.Substring(pos, temp.Length))
                {
                    pos++;
                    FToken = FParser.NextToken();
                    if (pos == patter.Length)
                        return true;
                }
                else
                {
                    string tempstr = "";
                    if (pos > 0)
                    {
                        tempstr = patter.Substring(0, pos) + FParser.TokenStr;
                        n = Match(tempstr, patter, 1);
                    }
                    else
                    {
                        tempstr = FParser.TokenStr;
                        n = -1;
                    }
                    FToken = FParser.NextToken();
                    if (n != -1)
                    {
                        strs.Append(tempstr.Substring(0, n));
                        // For a one-character token the kept tail has length pos + 1 - n, and that
                        // becomes the new count of matched pattern characters.
                        pos = pos - n + 1;
                    }
                    else
                    {
                        strs.Append(tempstr);
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first index from pos at which the rest of str equals the start of patter, or
        /// -1. For str "&lt;&lt;" and patter "&lt;%" it returns 1.
        /// </summary>
        private int Match(string str, string patter, int pos)
        {
            int i = pos;
            while (i < str.Length)
            {
                int j = 0;
                int k = i;
                while (true)
                {
                    if (str[k++] == patter[j++])
                    {
                        if (k == str.Length)
                            return i;
                    }
                    else
                        break;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Text before each start tag goes straight to builder, and text up to the end tag collects
        /// in temp as the variable name, so the name may include spaces. Reaching the end of input
        /// without an end tag goes to TrigFalse.
        /// </summary>
        public string MultiExec(string text)
        {
            StringBuilder builder = new StringBuilder();
            FParser.Text = text;
            FToken = FParser.NextToken();
            while (FToken != TSingleToken.tkEof)
            {
                if (Find(FStartTag, builder))
                {
                    StringBuilder temp = new StringBuilder();
                    bool Finded = false;
                    while (FToken != TSingleToken.tkEof)
                    {
                        if (Find(FEndTag, temp))
                        {
                            FArgs.Init(temp.ToString());
                            if (GettingVar != null)
                                GettingVar(this, FArgs);
                            if (FArgs.Value == null)
                                builder.Append(FArgs.Name);
                            else
                                builder.Append(FArgs.Value);
                            Finded = true;
                            break;
                        }
                    }
                    if (!Finded)
                        TUtility.TrigFalse("can't find EndTag");
                }
            }
            return builder.ToString();
        }
    }
}
