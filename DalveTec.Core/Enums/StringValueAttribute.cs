/*
 * Attaches display text to enum fields, with a language tag and an Exclude flag that EnumManager's
 * language lists honour.
 */
using System;

namespace DalveTec.Core.Enums {
    /// <summary>
    /// AllowMultiple lets one member carry a description per language, which EnumManager matches by
    /// exact Language string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field,AllowMultiple = true,Inherited = false)]
    public class StringValueAttribute : Attribute {
        private string description;
        /// <summary>
        /// Default tag for the one-argument constructor, matching EnumManager.GetList's default.
        /// </summary>
        private string language = "en-US";
        private bool exclude = false;

        public string Description
        {
            get { return description; }
        }
        public string Language
        {
            get { return language; }
        }
        public bool Exclude
        {
            get { return exclude; }
            set { exclude = value; }
        }
        public object Value { get; set; }

        public StringValueAttribute(string description)
        {
            this.description = description;
        }

        public StringValueAttribute(string description,string language)
        {
            this.description = description;
            this.language = language;
        }
    }
}
