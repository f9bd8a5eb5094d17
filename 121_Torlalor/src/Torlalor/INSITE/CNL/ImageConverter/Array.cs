/*
 * Models a parameter that carries a nested Elements block, and overrides the base Type, Id and
 * Name with its own backing fields.
 */
using System;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    public class Array : BaseParameter
    { 
        /// <summary>
        /// These fields shadow the private ones in BaseParameter; because the properties are
        /// virtual, reads through a BaseParameter reference reach these fields, and the base fields
        /// stay unset for an Array.
        /// </summary>
        string type;
        string id;
        string name;
        Elements elements;

        public override string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public override string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public override string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public Elements Elements
        {
            get { return elements; }
            set { elements = value; }
        }
    }
}
