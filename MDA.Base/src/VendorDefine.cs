/*
 * Represents a vendor with an identifier, name, title, hint text and timestamp, filled from a
 * stored record by Load. Static lookups by identifier or by name all go through one shared
 * provider taken from VendorDefineBuilder.Current.Factory, and their result is cast to
 * VendorDefine.
 */
namespace Welroren.MDA.Base
{
    using System;

    [Serializable]
    public class VendorDefine : BaseModalObject<Guid>
    {
        /// <summary>
        /// Backs HintText; Load never sets it, so it keeps whatever value was last assigned.
        /// </summary>
        private string sb;
        /// <summary>
        /// Shared by Name, No and VendorName, so writing any one of them changes all three.
        /// </summary>
        private string m_Name;
        private string m_Title;
        private long m_Timestamp;

        public VendorDefine()
        {
        }

        /// <summary>
        /// Reads the four named columns; m_ID is written straight to the field, while the other
        /// three go through their property setters.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            this.m_ID = reader["Vendor_ID"].AsGuid;
            this.Name = reader["Vendor_Name"].AsString;
            this.Title = reader["Vendor_Title"].AsString;
            this.Timestamp = reader["Timestamp"].AsTimestamp;
        }

        public string VendorName
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        public override string No
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                this.m_Name = value;
            }
        }

        public override string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                this.m_Name = value;
            }
        }

        public override long Timestamp
        {
            get
            {
                return this.m_Timestamp;
            }
            set
            {
                this.m_Timestamp = value;
            }
        }

        public string Title
        {
            get
            {
                return this.m_Title;
            }
            set
            {
                this.m_Title = value;
            }
        }

        public string HintText
        {
            get
            {
                return this.sb;
            }
            set
            {
                this.sb = value;
            }
        }

        public static IProvider<Guid> Provider
        {
            get
            {
                return VendorDefineBuilder.Current.Factory;
            }
        }

        public static VendorDefine GetByID(Guid Vendor_ID)
        {
            // Always asks the provider with the existence check turned on.
            return (VendorDefine)Provider[Vendor_ID, true];
        }

        public static VendorDefine GetByID(Guid Vendor_ID, bool checkExits)
        {
            return (VendorDefine)Provider[Vendor_ID, checkExits];
        }

        public static VendorDefine GetByName(string VendorName, bool checkExits)
        {
            // Uses the provider's string indexer, so the name is the lookup key here; a result of
            // another type makes the cast throw.
            return (VendorDefine)Provider[VendorName, checkExits];
        }
    }
}
