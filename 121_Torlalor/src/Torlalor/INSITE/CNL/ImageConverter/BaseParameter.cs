/*
 * Holds the Type, Id and Name strings shared by parameter entries; the virtual properties let
 * subclasses such as Array swap in their own storage.
 */
using System;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    public class BaseParameter
    {
        string type;
        string id;
        string name;

        public virtual string Type
        {
            get{return type;}
            set{type = value;}
        }
        public virtual string Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
