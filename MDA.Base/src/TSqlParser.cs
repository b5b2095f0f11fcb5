/*
 * Tokenizes SQL text by hand and splits it into the parts a TSqlBuilder and field or table mapping
 * need. Init appends a '\0' terminator and resets the cursor state held in fields (Text, Pos,
 * PrePos, c, FToken, FBrkCnt). NextToken then reads one token at a time, skipping whitespace and
 * comments. ParseSql cuts a statement at top-level FROM and WHERE; GetTables reads table names and
 * aliases from a FROM part; GetFields reads field names, aliases and table aliases from a select
 * list. Each public method calls Init itself, and because the cursor lives in fields, one instance
 * handles one parse at a time.
 */
using System;

using System.ServiceModel;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class TSqlParser
    {
        string Text;
        int Pos;
        int PrePos;
        /// <summary>
        /// Current character, kept equal to Text[Pos]; the appended '\0' marks the end.
        /// </summary>
        char c;
        internal enum TokenType
        {
            tkEof,tkSepa,tkSymbol,tkNumber,tkString
        }
        internal enum SqlType
        {
            stNone,stSelect,stFrom,stWhere
        }
        TokenType FToken;
        /// <summary>
        /// Parenthesis depth; keywords and commas count only at depth 0 (NoContext).
        /// </summary>
        int FBrkCnt;

        void Next()
        {
            // There is no bounds check here; the token loops stop at the terminating '\0'.
            Pos++;
            c = Text[Pos];
        }
        TokenType NextToken()
        {
            // Characters 1 to 32 (space and control characters) are whitespace; '\0' is left for
            // the end test.
            while (c > 0 && c <= ' ')
                Next();
            // PrePos marks where the token starts; TokenStr is the text from there up to Pos.
            PrePos = Pos;
            if (c == 0)
                FToken = TokenType.tkEof;
            else if (((Char.IsLetter((char)c)) || (c == '_')))
            {
                Next();
                while (((Char.IsLetterOrDigit((char)c))) || (c == '_'))
                    Next();
                FToken = TokenType.tkSymbol;
            }
            else if (((c >= '0') && (c <= '9')))
            {
                Next();
                // "0x1F" reads as one hexadecimal number. Otherwise digits, dots and an exponent
                // are taken, with a sign allowed only right after E or e, so "1.5e-3" is one token
                // and "1-3" is three.
                if (c == 'X' || c == 'x')
                {
                    Next();
                    while (((c >= '0') && (c <= '9')) || ((c >= 'A') && (c <= 'F')) || ((c >= 'a') && (c <= 'f')))
                        Next();
                }
                else
                    while (((c >= '0') && (c <= '9'))
                            || c == '.' || c == 'E' || c == 'e' || (c == '+' || c == '-') && (Text[Pos - 1] == 'E' || Text[Pos - 1] == 'e'))
                        Next();
                FToken = TokenType.tkNumber;
            }
            else if ((c == '\'' || c == '"'))
            {
                // A doubled quote stays inside the string, so 'it''s' is one token; the loop ends
                // at a quote that is not followed by another.
                char q = c;
                Next();
                while (true)
                {
                    // Reaching the terminator inside a string reports a missing closing quote.
                    if (c == 0)
                        TUtility.TrigFalse("missing right quoted char");
                    if (c == q)
                    {
                        Next();
                        if (c != q) break;
                    }
                    Next();
                }
                FToken = TokenType.tkString;
            }
            else if (c == '-')
            {
                Next();
                // "--" skips to the end of the line and returns the next real token; a lone '-' is
                // a separator.
                if (c == '-')
                {
                    Next();
                    while (c != 0 && c != '\r' && c != '\n')
                        Next();
                    return NextToken();
                }
                else
                    FToken = TokenType.tkSepa;
            }
            else if (c == '/')
            {
                Next();
                if (c == '*')
                {
                    Next();
                    while (true)
                    {
                        if (c == 0)
                            TUtility.TrigFalse("missing end comment */");
                        if (c == '*')
                        {
                            Next();
                            if (c == '/')
                            {
                                Next();
                                return NextToken();
                            }
                        }
                        else
                            Next();
                    }
                }
                // A '/' that does not start a comment is a separator token.
                FToken = TokenType.tkSepa;
            }
            else
            {
                // Any other single character, such as '(', ',', '=' or '.', is a one-character
                // separator.
                Next();
                FToken = TokenType.tkSepa;
            }
            return FToken;
        }
        bool NoContext { get { return FBrkCnt == 0; } }
        string TokenStr { get { return Text.Substring(PrePos, Pos - PrePos); } }
        void Init(string text)
        {
            Text = text + '\0';
            if (String.IsNullOrEmpty(Text))
                TUtility.TrigFalse("Parse Text is null");
            // Resetting the cursor and depth lets one parser instance be reused for the next text.
            Pos = 0; FBrkCnt = 0;
            FToken = TokenType.tkEof;
            c = Text[Pos];

        }
        public void ParseSql(string sql, TSqlBuilder builder)
        {
            // Resets the builder's parts before parsing; a part that is not found is not assigned
            // here.
            builder.ResetOrg();
            Init(sql);

            int start = 0;
            SqlType sType = SqlType.stNone;
            NextToken();
            // Example: "select a,b from T where x=1" gives OrgSelect " a,b ", OrgFrom " T " and
            // OrgWhere "x=1". Keywords inside parentheses, as in subqueries, are ignored.
            while (true)
            {
                if (FToken == TokenType.tkSepa)
                {
                    if (TokenStr.Equals("("))
                        FBrkCnt++;
                    else if (TokenStr.Equals(")"))
                        FBrkCnt--;
                }
                else if ((FToken == TokenType.tkSymbol) || (FToken == TokenType.tkEof))
                {

                    // The end token also comes here, so a statement without FROM or WHERE still
                    // closes the part being read.
                    if (NoContext)
                    {
                        bool eof = FToken == TokenType.tkEof;
                        switch (sType)
                        {
                            case SqlType.stNone:
                                // Text before the first top-level Select is skipped; without a
                                // Select, no part is set.
                                if (String.Compare(TokenStr, "Select", true) == 0)
                                {
                                    sType = SqlType.stSelect;
                                    start = Pos;
                                }
                                break;
                            case SqlType.stSelect:
                                if (eof || String.Compare(TokenStr, "From", true) == 0)
                                {
                                    // Empty parts are left unassigned.
                                    if (PrePos - start > 0)
                                        builder.OrgSelect = Text.Substring(start, PrePos - start);
                                    sType = SqlType.stFrom;
                                    start = Pos;
                                }
                                break;
                            case SqlType.stFrom:
                                if (eof || String.Compare(TokenStr, "Where", true) == 0)
                                {
                                    if (PrePos - start > 0)
                                        builder.OrgFrom = Text.Substring(start, PrePos - start);
                                    // The rest after Where, minus the '\0', is trimmed. Parsing
                                    // stops here, so any later keywords stay in the where text.
                                    if (Text.Length - Pos > 1)
                                        builder.OrgWhere = TStringHelper.Trim(Text.Substring(Pos, (Text.Length - Pos) - 1));
                                    return;
                                }
                                break;
                        }
                    }
                }
                if (FToken == TokenType.tkEof)
                    return;
                NextToken();
            }
        }
        public TNameMapList GetTables(string fromStr)
        {
            TNameMapList Result= new TNameMapList();
            Init(fromStr);
            // state 0 ignores symbols; 1 expects a table name; 2 means a name was read and an
            // alias, comma, join or the end may follow.
            byte state = 0;
            string BaseName =null;
            NextToken();
            // A leading symbol switches to state 1, and the same token is then read as the first
            // table name.
            if (FToken == TokenType.tkSymbol) state = 1;
            while (true)
            {
                if (FToken == TokenType.tkSepa)
                {
                    if (TokenStr.Equals(",") && NoContext)
                    {
                        // A top-level comma records any pending name without an alias and expects
                        // the next table.
                        if (state == 2 && BaseName!=null)
                            Result.Add(BaseName,null);
                        state = 1;
                    }
                    else
                    {
                        if (TokenStr.Equals("("))
                            FBrkCnt++;
                        else if (TokenStr.Equals(")"))
                            FBrkCnt--;
                        // Any other separator, such as '.', '(' or '=', drops to state 0 until a
                        // comma or a join.
                        if (state > 0) state = 0;
                    }
                }
                else if (FToken == TokenType.tkSymbol)
                {
                    if (state == 1)
                    {
                        BaseName = TokenStr;
                        state++;
                    }
                    else if (state == 2)
                    {
                        // "as" is skipped, so "T as a" and "T a" both give alias a.
                        if (TStringHelper.Equal(TokenStr, "as"))
                        {
                        }
                        else if (NoContext && IsJoinWord(TokenStr))
                        {
                            Result.Add(BaseName, null);
                            // A plain join expects a table next, while inner, left, right, full or
                            // cross wait in state 0 for their join. Example: "A inner join B b"
                            // yields (A, null) and (B, b).
                            state = (byte)(TStringHelper.Equal(TokenStr, "join") ? 1 : 0);
                        }
                        else
                        {
                            Result.Add(BaseName, TokenStr);
                            state = 0;
                        }
                    }
                    else if (NoContext && TStringHelper.Equal(TokenStr, "join"))
                    {
                        if (state == 2 && BaseName!=null)
                            Result.Add(BaseName, null);
                        state = 1;
                    }
                }
                else if (FToken == TokenType.tkEof)
                {
                    // A name still pending at the end is recorded without an alias.
                    if (state == 2 && BaseName != null)
                    {
                        Result.Add(BaseName, null);
                    }
                    break;
                }
                NextToken();
            }
            return Result;
        }
        // join, or the word before it in inner/left/right/full/cross join
        static bool IsJoinWord(string word)
        {
            foreach (string w in new string[] { "join", "inner", "left", "right", "full", "cross" })
                if (TStringHelper.Equal(word, w)) return true;
            return false;
        }
        internal enum FieldSepa
        {
            fsNone,fsAs,fsEqual
        }
        public MDFielAdapterList GetFields(string selectStr,out string cmnTables)
        {
            cmnTables = null;
            MDFielAdapterList Result=new MDFielAdapterList();
            string a1=null, a2=null, a3=null, a4=null;
            // FPos counts the tokens of the current item, and ctype counts symbol slots. '.', '='
            // and As give their slot back, so a1 to a3 hold only names.
            int FPos = 0;
            int ctype = 0;
            // withComplex marks a table-qualified name ('.' as the second or fourth token);
            // nextSepa records an As or a leading "name =" form.
            bool withComplex = false;
            FieldSepa nextSepa = FieldSepa.fsNone;
            Init(selectStr);
            NextToken();
            while (true)
            {
                FPos++; ctype++;
                if (FToken == TokenType.tkSepa || FToken==TokenType.tkEof)
                {   //分隔符
                    if (TokenStr.Equals("("))
                        FBrkCnt++;
                    else if (TokenStr.Equals(")"))
                        FBrkCnt--;
                    else if (TokenStr.Equals("."))
                    {
                        if (FPos == 2 || FPos == 4)
                        {
                            withComplex = true;
                            ctype--;
                        }
                    }
                    else if (TokenStr.Equals("="))
                    {
                        if (FPos == 2)
                        {
                            nextSepa = FieldSepa.fsEqual;
                            ctype--;
                        }
                    }
                    else if (TokenStr.Equals("*"))
                    {
                        // A star as the first or third token is kept as a name, which covers "*"
                        // and "T.*".
                        if (FPos == 1)
                            a1 = "*";
                        else if (FPos == 3)
                            a2 = "*";
                    }
                    else if (TokenStr.Equals(",") || FToken == TokenType.tkEof)
                    {
                        // bstate is the number of tokens in the item just ended; commas inside
                        // parentheses do not end an item.
                        int bstate = FPos - 1;
                        if (NoContext)
                        {
                            // Recognized shapes: F; F X; F as X, X = F or T.F (3 tokens); T.F X (4
                            // tokens); T.F as X or X = T.F (5 tokens).
                            if ((bstate == 1 && a1!=null) 
                                || (bstate == 2 && a1!=null && a2!=null ) 
                                || (bstate == 3 
                                        && ((a1!=null && a2!=null) 
                                        && (nextSepa!=FieldSepa.fsNone || withComplex))) 
                                || (bstate == 4)
                                        && (a1!=null && a2!=null && a3!=null)
                                        && withComplex 
                                 || (bstate == 5) 
                                        && (a1!=null && a2!=null && a3!=null) 
                                        && (withComplex != false) && nextSepa!=FieldSepa.fsNone )
                            {
                                MDFieldAdapter Item = new MDFieldAdapter();
                                // With As or a plain alias, the source comes first: "T.F as X"
                                // gives TableAlias T, OrgFieldName F and FieldName X. Without an
                                // alias, FieldName repeats the source name.
                                if (nextSepa != FieldSepa.fsEqual)
                                {
                                    if (withComplex)
                                    {
                                        Item.TableAlias = a1;
                                        Item.OrgFieldName = a2;
                                        Item.FieldName = (a3==null ? a2 : a3);
                                    }
                                    else
                                    {
                                        Item.OrgFieldName = a1;
                                        Item.FieldName = (a2==null ? a1 : a2);
                                    }
                                }
                                else
                                {
                                    // With '=' the alias comes first: "X = T.F" gives FieldName X,
                                    // TableAlias T and OrgFieldName F.
                                    Item.FieldName = a1;
                                    if (!withComplex)
                                        Item.OrgFieldName = a2;
                                    else
                                    {
                                        Item.TableAlias = a2;
                                        Item.OrgFieldName = a3;
                                    }
                                }
                                // A star adds no field. "A.*, B.*" makes cmnTables "A,B", and a
                                // bare "*" records nothing.
                                if (Item.FieldName == "*")
                                {
                                    if (Item.TableAlias != null)
                                    {
                                        if (cmnTables == null)
                                            cmnTables = Item.TableAlias;
                                        else
                                            cmnTables = cmnTables + ',' + Item.TableAlias;
                                    }
                                }
                                else
                                    Result.Add(Item);
                            }
                            else if (a4 != null || (nextSepa==FieldSepa.fsEqual && a1!=null))
                            {
                                // Other expressions are named by their last top-level symbol, or
                                // by the name before '='. "count(x) cnt" gives cnt and "Total =
                                // a+b" gives Total; such items get no OrgFieldName.
                                MDFieldAdapter Item = new MDFieldAdapter();
                                if (nextSepa==FieldSepa.fsEqual && a1!=null)
                                    Item.FieldName = a1;
                                else
                                    Item.FieldName = a4;
                                Result.Add(Item);
                            }
                            // All per-item state is reset for the next item.
                            FPos = 0; ctype = 0;
                            a1 = null; a2 = null; a3 = null; a4 = null; withComplex = false;
                            nextSepa = FieldSepa.fsNone;
                        }
                    }
                }
                else if (FToken == TokenType.tkSymbol && NoContext)
                {
                    if (String.Compare(TokenStr, "As", true) == 0)
                    {
                        if (FPos == 2 || FPos == 4)
                        {
                            nextSepa = FieldSepa.fsAs;
                            ctype--;
                        }
                    }
                    else
                        switch (ctype)
                        {
                            case 1:
                                a1 = TokenStr;
                                break;
                            case 2:
                                a2 = TokenStr;
                                break;
                            case 3:
                                a3 = TokenStr;
                                break;
                        }
                }
                if (FToken == TokenType.tkEof)
                    break;
                // a4 holds the symbol just read and is cleared by any separator, so at a comma it
                // is set only when the item ends in a name.
                if (FToken==TokenType.tkSymbol)
                    a4 = TokenStr;
                else 
                    a4 = null;
                NextToken();
            }
            return Result;
        }
    }
}
