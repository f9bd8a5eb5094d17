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
      /// The adaptee is not stored and m_parameters is never assigned, so get_Item always falls
      /// into its catch and returns null.
      /// </summary>
      public ParametersCollectionAdapter( Torlalor.INSITE.Kernel.ECMServicesAPI.IArray adaptee )
      {
      }

      /// <summary>
      /// Always 0, whatever the adaptee holds.
      /// </summary>
      public int Count 
      {
      	get
      	{
      		return 0;
      	}//get 
      }//prop

      public ECMSERVICESAPILib.IParameters get_Item(object key)
      {
      	// A non-int key throws InvalidCastException here, before the try.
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
