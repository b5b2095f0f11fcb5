/*
 * Serializable holder for two int-keyed string dictionaries, Plugin and Code. Both are plain
 * get/set properties with no checks, so either may be null.
 */
namespace Welroren.MDA.Base
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ExtractCodeAndPlugin
    {
        private Dictionary<int, string> _plugin;
        private Dictionary<int, string> _code;

        public Dictionary<int, string> Plugin
        {
            get
            {
                return _plugin;
            }

            set
            {
                _plugin = value;
            }
        }

        public Dictionary<int, string> Code
        {
            get
            {
                return _code;
            }

            set
            {
                _code = value;
            }
        }
    }
}
