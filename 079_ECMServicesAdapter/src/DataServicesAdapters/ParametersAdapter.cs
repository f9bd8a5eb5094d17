using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace ECMServicesAdapter.DataServicesAdapters
{
   [ 
       GuidAttribute( "6850CA72-F3F8-4FB0-8548-F96EB2B19405" ), 
       ComVisible( true ), 
       ClassInterface( ClassInterfaceType.None ), 
       ProgId( "ECMServices.Parameters.1" )
   ]
   public class ParametersAdapter : List<ParameterAdapter>, ECMSERVICESAPILib.IParameters
   {
      /// <summary>
      /// Whether a parameter of the id is in the list.
      /// </summary>
      public bool Contains(string parameterId)
      {
      	return this.Exists( parameter => parameter.ID == parameterId );
      }//method
      
         public ECMSERVICESAPILib.IParameterOld get_Item(object key)
      {
      	// The cast sits outside the try, so a key that is not a boxed int throws
      	// InvalidCastException to the caller instead of returning null.
      	int index=(int)key;
      	try
      	{
            return this[index];
         }
         catch
         {
         	return null;
         }//eof index check
      }//method
      
   }//class   
}//namespace  
