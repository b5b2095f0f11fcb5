/*
 * Holds one process-wide IFormService in a static field; it reads null until assigned, and
 * assigning null throws ArgumentNullException.
 */
using System;

namespace Welroren.MDA.Base
{
    public static class FormServiceManager
    {
        private static IFormService formService = null;
        public static IFormService FormService
        {
            get { return formService; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                if (formService != value)
                    formService = value;
            }
        }
    }

}
