/*
 * Declares a node that can be copied, linked to another node, and searched with ECM information
 * for matching locations.
 */
using System.Collections.Generic;
using Models;

namespace Collections
{
	internal interface IRecordNode
	{
		IRecordNode Duplicate();

		void Attach(IRecordNode node);

		List<IEcmLocation> Search(Torlalor.INSITE.CNL.CalibrationProvider.IECMsInformation ecmsInfo);
	}
}
