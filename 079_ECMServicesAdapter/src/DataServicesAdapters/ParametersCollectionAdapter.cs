/*
 * Turns a kernel array into one parameter list per element and hands those lists to COM callers by
 * position. All lists are built once in the constructor and the array is not read again, so later
 * changes to it are not seen here.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.DataServicesAdapters
{
   [ 
        GuidAttribute( "C6C1C41F-2335-4BDF-AF34-0150E544955A" ), 
        ComVisible( true ), 
        ClassInterface( ClassInterfaceType.None ), 
        ProgId( "ECMServices.ParametersCollection.1" )
    ]
   public class ParametersCollectionAdapter : IParametersCollection
   {
      private List< ParametersAdapter> m_parameters;
      /// <summary>
      /// One list of parameters an element of the array: the element itself, or the parameters of
      /// an element that is a structure.
      /// </summary>
      public ParametersCollectionAdapter( Torlalor.INSITE.Kernel.ECMServicesAPI.IArray adaptee )
      {
         m_parameters = new List<ParametersAdapter>();
         for ( int index = 0; index < adaptee.Count; index++ )
         {
            ParametersAdapter element = new ParametersAdapter();
            object item = adaptee.Item( index );
            // A structure element enumerates its fields, and each field becomes one parameter. For
            // example, an element with three fields gives a list of three, while a plain element
            // gives a list of one.
            if ( item is IEnumerable<IParameter> )
            {
               foreach ( IParameter parameter in (IEnumerable<IParameter>)item )
               {
                  element.Add( new ParameterAdapter( parameter ) );
               }
            }
            else
            {
               element.Add( new ParameterAdapter( (IParameter)item ) );
            }
            m_parameters.Add( element );
         }
      }

      public int Count 
      {
      	get
      	{
      		return m_parameters.Count;
      	}//get 
      }//prop

      public ECMSERVICESAPILib.IParameters get_Item(object key)
      {
      	// The key must box an int, because this cast sits outside the try. A string or long key
      	// throws here, while an out-of-range index is caught below and gives null.
      	int index=(int)key;
      	try
      	{
            return m_parameters[index];
         }
         catch
         {
         	return null;
         }//eof index check
      }//method
      
   }//class
}//namespace
