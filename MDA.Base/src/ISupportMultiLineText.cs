/*
 * Declares a bool check for multiline text support.
 */
using System;

namespace Welroren.MDA.Base
{
    public interface ISupportMultilineText
    {
        Boolean SupportMultiline();
    }
}
