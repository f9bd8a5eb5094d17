/*
 * Builds new event objects, or updates existing ones, from a parameters object. CreateEvent picks
 * a private helper by the runtime class name of the parameters. Each helper casts the incoming
 * event and parameters to its own types. On Modify it copies the parameter values onto the given
 * event; on Add it constructs a new event bound to the DataManager. Name-based reads and writes
 * pack each name/offset key into one uint ID and reuse the ID-based event classes.
 */
using System.Collections.Generic;
using System.Globalization;

using Nemesis;
using NemesisCore;

namespace EventRecords
{
   internal class EventFactory
   {
      public Event CreateEvent(Event o, BaseEventParameters parameters, DataManager DATA_MANAGER, ManipulationType ManipulationType)
      {
         // Stays null, and is returned as such, when the parameter class name matches none of the
         // cases below.
         Event newE = null;

         // Matching is on the simple class name, so a subclass of a parameter type gets its own
         // name and falls through to the null result.
         string ElementsType = parameters.GetType().Name;

         switch (ElementsType)
         {
            case "ReadByAddressEventParameters":
               newE = (ReadByAddrEvent)ReadByAddrElementsType(o, parameters, DATA_MANAGER, ManipulationType);
               break;

            case "ReadByIDEventParameters":
               newE = (ReadByIdEvent)ReadByIdElementsType(o, parameters, DATA_MANAGER, ManipulationType);
               break;

            case "ReadByNameEventParameters":
               // Name-based reads yield a ReadByIdEvent; the helper turns each name/offset pair
               // into a numeric ID first.
               newE = (ReadByIdEvent)ReadByNameElementsType(o, parameters, DATA_MANAGER, ManipulationType);
               break;

            case "ReadParameterAddressEventParameters":
               newE = (ReadParamAddrEvent)ReadParamAddrElementsType(o, parameters, DATA_MANAGER, ManipulationType);
               break;

            case "ServiceEventParameters":
               newE = (ServiceEvent)ServiceElementsType(o, parameters, DATA_MANAGER, ManipulationType);
               break;

            case "WriteByAddressEventParameters":
               newE = (WriteByAddrEvent)WriteByAddrElementsType(o, parameters, DATA_MANAGER, ManipulationType);
               break;

            case "WriteByIDEventParameters":
               newE = (WriteByIdEvent)WriteByIdElementsType(o, parameters, DATA_MANAGER, ManipulationType);
               break;

            case "WriteByNameEventParameters":
               // Name-based writes likewise end up as a WriteByIdEvent keyed by packed IDs.
               newE = (WriteByIdEvent)WriteByNameElementsType(o, parameters, DATA_MANAGER, ManipulationType);
               break;
         }

         return newE;
      }

      /// <summary>
      /// On Modify, o must be a ReadByIdEvent, or the 'as' cast gives null and the assignment
      /// throws. On Add, o is ignored. For any other ManipulationType, o comes back through the
      /// cast untouched.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static Event ReadByIdElementsType(object o, object parameter, object DATA_MANAGER, ManipulationType ManipulationType)
      {
         ReadByIdEvent newE = o as ReadByIdEvent;
         var newParameter = parameter as ReadByIDEventParameters;

         switch (ManipulationType)
         {
            case ManipulationType.Modify:
               // Replaces the event's whole ParamList with the one from the parameters rather than
               // merging into it.
               newE.ParamList = newParameter.ParamList;
               break;

            case ManipulationType.Add:
               newE = new ReadByIdEvent((DataManager)DATA_MANAGER, newParameter.ParamList);
               break;
         }

         return newE;
      }

      /// <summary>
      /// Same Modify/Add rules as the ID variant, but the name-keyed dictionary is first rebuilt
      /// into a uint-keyed one.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private Event ReadByNameElementsType(Event o, BaseEventParameters parameters, DataManager DATA_MANAGER, ManipulationType ManipulationType)
      {
         ReadByIdEvent newE = o as ReadByIdEvent;
         var newParameter = parameters as ReadByNameEventParameters;

         Dictionary<NameOffset, object>.Enumerator _enum = newParameter.ParameterList.GetEnumerator();

         Dictionary<uint, object> parameterlist = new Dictionary<uint, object>();

         while (_enum.MoveNext())
         {
            var parameter = _enum.Current;

            uint name = parameter.Key.ParameterNameTableName;
            uint offset = parameter.Key.ParameterNameTableOffset;

            // Each half is written as uppercase hex and left-padded to four digits below. This
            // makes the concatenation equal (name << 16) | offset while both are at most 0xFFFF.
            string _namestring = name.ToString("X", CultureInfo.InvariantCulture);
            string _offsetstring = offset.ToString("X", CultureInfo.InvariantCulture);

            while (_namestring.Length < 4)
            { _namestring = "0" + _namestring; }

            // Example: name 0x12 and offset 0x3 become "0012" and "0003", parsed as 0x00120003.
            // Values wider than four hex digits are not cut, so they no longer sit in 16-bit
            // halves.
            while (_offsetstring.Length < 4)
            { _offsetstring = "0" + _offsetstring; }

            uint _value = uint.Parse(_namestring + _offsetstring, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);

            // Dictionary.Add throws if two entries pack to the same ID, so colliding keys stop the
            // whole conversion.
            parameterlist.Add(_value, parameter.Value);
         }

         // Any ManipulationType other than Modify or Add returns o's cast unchanged, with the
         // packed list discarded.
         if (ManipulationType == ManipulationType.Modify)
         { newE.ParamList = parameterlist; }
         else if (ManipulationType == ManipulationType.Add)
         { newE = new ReadByIdEvent((DataManager)DATA_MANAGER, parameterlist); }

         return newE;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static Event WriteByIdElementsType(object o, object parameter, object DATA_MANAGER, ManipulationType ManipulationType)
      {
         WriteByIdEvent newE = o as WriteByIdEvent;
         var newParameter = parameter as WriteByIDEventParameters;

         switch (ManipulationType)
         {
            case ManipulationType.Modify:
               newE.ParamList = newParameter.ParamList;
               break;

            case ManipulationType.Add:
               newE = new WriteByIdEvent((DataManager)DATA_MANAGER, newParameter.ParamList);
               break;
         }

         return newE;
      }

      /// <summary>
      /// Mirrors ReadByNameElementsType for writes, except that the values are strings, as
      /// WriteByIdEvent takes them.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static Event WriteByNameElementsType(object o, object parameters, object DATA_MANAGER, ManipulationType ManipulationType)
      {
         WriteByIdEvent newE = o as WriteByIdEvent;
         var newParameter = parameters as WriteByNameEventParameters;

         Dictionary<uint, string> parameterlist = new Dictionary<uint, string>();

         System.Collections.Generic.Dictionary<NameOffset, string>.Enumerator _enum = newParameter.ParameterList.GetEnumerator();

         while (_enum.MoveNext())
         {
            var parameter = _enum.Current;

            uint name = parameter.Key.ParameterNameTableName;
            uint offset = parameter.Key.ParameterNameTableOffset;

            string _namestring = name.ToString("X", CultureInfo.InvariantCulture);
            string _offsetstring = offset.ToString("X", CultureInfo.InvariantCulture);

            while (_namestring.Length < 4)
            { _namestring = "0" + _namestring; }

            while (_offsetstring.Length < 4)
            { _offsetstring = "0" + _offsetstring; }

            // Same packing as the read path: four hex digits of name, then four of offset, read as
            // one hex number.
            uint _value = uint.Parse(_namestring + _offsetstring, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);

            parameterlist.Add(_value, parameter.Value);
         }

         if (ManipulationType == ManipulationType.Modify)
         { newE.ParamList = parameterlist; }
         else if (ManipulationType == ManipulationType.Add)
         { newE = new WriteByIdEvent((DataManager)DATA_MANAGER, parameterlist); }

         return newE;
      }

      /// <summary>
      /// Address, AddressSize, Length and LengthSize move together: Modify sets all four on the
      /// existing event, and Add passes them to the constructor.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static Event ReadByAddrElementsType(object o, object parameter, object DATA_MANAGER, ManipulationType ManipulationType)
      {
         ReadByAddrEvent newE = o as ReadByAddrEvent;
         var newParameter = parameter as ReadByAddressEventParameters;

         switch (ManipulationType)
         {
            case ManipulationType.Modify:
               newE.Address = newParameter.Address;
               newE.AddressSize = newParameter.AddressSize;
               newE.Length = newParameter.Length;
               newE.LengthSize = newParameter.LengthSize;
               break;

            case ManipulationType.Add:
               newE = new ReadByAddrEvent((DataManager)DATA_MANAGER, newParameter.Address, newParameter.AddressSize, newParameter.Length, newParameter.LengthSize);
               break;
         }

         return newE;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static Event ReadParamAddrElementsType(object o, object parameter, object DATA_MANAGER, ManipulationType ManipulationType)
      {
         // Modify requires o to be a ReadParamAddrEvent. Only the parameter ID is carried over.
         ReadParamAddrEvent newE = o as ReadParamAddrEvent;
         var newParameter = parameter as ReadParameterAddressEventParameters;

         switch (ManipulationType)
         {
            case ManipulationType.Modify:
               newE.ParamId = newParameter.ParamID;
               break;

            case ManipulationType.Add:
               newE = new ReadParamAddrEvent((DataManager)DATA_MANAGER, newParameter.ParamID);
               break;
         }

         return newE;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static Event ServiceElementsType(object o, object parameter, object DATA_MANAGER, ManipulationType ManipulationType)
      {
         ServiceEvent newE = o as ServiceEvent;
         var newParameter = parameter as ServiceEventParameters;
         // The bytes produced depend on the platform default encoding: the ANSI code page on .NET
         // Framework, UTF-8 on .NET Core and later.
         var encoding = System.Text.Encoding.Default;

         // The conversion runs before the switch. A null ServiceID therefore throws even when the
         // ManipulationType matches neither case.
         byte[] serviceID = encoding.GetBytes(newParameter.ServiceID);

         switch (ManipulationType)
         {
            case ManipulationType.Modify:
               // Modify swaps in both the ID bytes and the arguments, so stale values from the old
               // event do not survive.
               newE.ServiceId = serviceID;
               newE.Arguments = newParameter.Argument;
               break;

            case ManipulationType.Add:
               newE = new ServiceEvent((DataManager)DATA_MANAGER, serviceID, newParameter.Argument);
               break;
         }

         return newE;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static Event WriteByAddrElementsType(object o, object parameter, object DATA_MANAGER, ManipulationType ManipulationType)
      {
         WriteByAddrEvent newE = o as WriteByAddrEvent;
         var newParameter = parameter as WriteByAddressEventParameters;
         var encoding = System.Text.Encoding.Default;

         // As with services, the data string is encoded with the default encoding before the
         // manipulation type is looked at.
         byte[] data = encoding.GetBytes(newParameter.Data);

         switch (ManipulationType)
         {
            case ManipulationType.Modify:
               newE.Address = newParameter.Address;
               newE.AddressSize = newParameter.AddressSize;
               // Unlike the read-by-address case there is no Length to copy; only LengthSize is
               // set next to the encoded data bytes.
               newE.LengthSize = newParameter.LengthSize;
               newE.Data = data;
               break;

            case ManipulationType.Add:
               // The Add constructor takes the same values in the order Address, AddressSize,
               // LengthSize, data.
               newE = new WriteByAddrEvent((DataManager)DATA_MANAGER, newParameter.Address, newParameter.AddressSize, newParameter.LengthSize, data);
               break;
         }
         
         return newE;
      }
   }
}
