/*
 * Tracks the stored version number for each config data set, with each one kept in its own record
 * found by primary key under a fixed id such as "countries" or "media". The getters return the
 * stored version as a float, and the setters take an int.
 */
using System;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.Config.Index
{
    public class IndexService : DatabaseService<IndexModel>, IIndexService
    {
        
        public float GetCountriesVersion()
        {
            return this.GetVersion("countries");
        }
        
        public float GetLanguageVersion()
        {
            return this.GetVersion("languages");
        }
        
        public float GetMediaVersion()
        {
            return this.GetVersion("media");
        }
        
        public float GetUnitConversionVersion()
        {
            return this.GetVersion("unit_conversion");
        }

        public float GetControlElementsVersion()
        {
            return this.GetVersion("control_elements");
        }

        /// <summary>
        /// Find returns null for a missing id, so reading Version then throws
        /// NullReferenceException; the record for each id must already exist.
        /// </summary>
        private float GetVersion(String id)
        {
            return GetInstance().Find<IndexModel>(id).Version;
        }
        
        public void SetCountriesVersion(int version)
        {
            this.SetVersion("countries", version);
        }
        
        public void SetLanguageVersion(int version)
        {
            this.SetVersion("languages", version);
        }
        
        public void SetMediaVersion(int version)
        {
            this.SetVersion("media", version);
        }
        
        public void SetUnitConversionVersion(int version)
        {
            this.SetVersion("unit_conversion", version);
        }
        
        public void SetControlElementsVersion(int version)
        {
            this.SetVersion("control_elements", version);
        }

        /// <summary>
        /// A Realm object can only be changed inside a write transaction, so the lookup and
        /// assignment both run inside Write. A missing record throws here as well.
        /// </summary>
        private void SetVersion(String id, int version)
        {
            var realm = GetInstance();
            realm.Write(() =>
            {
                realm.Find<IndexModel>(id).Version = version;
            });
        }
    }
}
