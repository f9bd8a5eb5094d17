namespace Torlalor.INSITE.AddIns.CSS.Helper;

/// <summary>
/// Values are implicit, so reordering members changes the numbers seen by anything that stores or
/// compares them. Only Accepted and Accepted_NoWorkOrder mean acceptance.
/// </summary>
public enum CSSRequestAcknowledgeCode
{
	/// <summary>Accept the CSS Request</summary>
	Accepted,
	/// <summary>The request was not accepted because another CSS request is selected</summary>
	NotAccepted_OtherCSSRequestSelected,
	/// <summary>The request was not accepted because another CSS request is active or outstanding</summary>
	NotAccepted_ActiveRequestFound,
	/// <summary>The request was not accepted because a CoreI is connected</summary>
	NotAccepted_COREI,
	/// <summary>The request was not accepted because the module is in ROM BOOT/SEED/FootPrint state.</summary>
	NotAccepted_RomBoot_Seeded_FootPrint,
	/// <summary>
	/// The request was not accepted because its arguments were invalid.
	/// </summary>
	NotAccepted_InvalidCSSArguments,
	/// <summary>The request was accepted although there's no Work order data for the job</summary>
	Accepted_NoWorkOrder,
	/// <summary>The request was not accepted because there's no data in work order,FCA & Cal file</summary>
	NotAccepted_DataNotAvailable,
	/// <summary>
	/// The request was not accepted because its job ID is a duplicate.
	/// </summary>
	NotAccepted_DuplicateJO
}
