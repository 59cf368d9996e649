/*
 * Defines a role form model with its functional-area and CC-type choices, and a small process-wide
 * cache. CacheHelper is a lazily created singleton whose methods all act on MemoryCache.Default,
 * so any code using Instance shares one cache keyed by string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;

namespace LanroMex.Models
{
    public class BusinessRoles
    {
        public int UserRoleID { get; set; }
        public string RoleName { get; set; }
        public string RoleDescription { get; set; }
        public string FunctionalArea { get; set; }
        public int[] FunctionalAreaIDs { get; set; }
        public string ReportingTo { get; set; }
        public string Createdby { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }

        public List<FunctionalAreas> FunctionalAreaList { get; set; }
        public List<UserRoles> RoleList { get; set; }
        public string ApplicableForCC { get; set; }

        [Display(Name = "Cost Center Type")]
        public List<int> CCTypeIDs { get; set; }
        public List<string> CCTypeNames { get; set; }
        public List<CCTypes> CCtypeList { get; set; }

        public string ApplicableCCTypes { get; set; }
        public List<CCTypes> ApplicableCCTypeslist { get; set; }
    }
    public class FunctionalAreas
    {
        public int FunctionalAreaID { get; set; }
        public string FunctionalAreaDescription { get; set; }
    }

    public class CacheHelper
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, on the first read of
        /// Instance, even when several threads race for it.
        /// </summary>
        private static readonly Lazy<CacheHelper> _lazy = new Lazy<CacheHelper>(() =>
        {
            var instance = new CacheHelper();
            return instance;
        });

        public object GetValue(string key)
        {
            var cache = System.Runtime.Caching.MemoryCache.Default;
            return cache.Get(key);
        }

        /// <summary>
        /// MemoryCache.Add does not overwrite: if the key is already present it returns false and
        /// keeps the old entry, so call Delete first to replace a value. The entry expires at
        /// absExpiration however often it is read.
        /// </summary>
        public bool Add(string key, object value, DateTimeOffset absExpiration)
        {
            var cache = System.Runtime.Caching.MemoryCache.Default;
            return cache.Add(key, value, absExpiration);
        }

        public void Delete(string key)
        {
            var cache = System.Runtime.Caching.MemoryCache.Default;

            if (cache.Contains(key))
            {
                cache.Remove(key);
            }
        }

        private CacheHelper() { }

        public static CacheHelper Instance { get { return _lazy.Value; } }
    }
}
