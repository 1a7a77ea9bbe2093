namespace Flux.API;

/// <summary>
/// API error code.
/// </summary>
public enum EResult
{
	#region First block

	/// <summary>No error.</summary>
	NoError,

	/// <summary>Null argument.</summary>
	NullArgument,

	/// <summary>Search result returns no item.</summary>
	NotFound,
	
	/// <summary>File returns a parse or metadata format error.</summary>
	InvalidFile,

	/// <summary>Direct or indirect call meets with another API call in progress.</summary>
	BusyAPI,

	/// <summary>API request times out.</summary>
	Timeout,

	/// <summary>Binary files were compiled for a wrong machine.</summary>
	AlienBinary,

	/// <summary>API Call-back fails to be fired, most likely because Main subscribers are absent.</summary>
	NoCallback,

	/// <summary>App ended while waiting for request to run its course.</summary>
	AppEnded,

	#endregion

	#region Second block

	/// <summary>Missing license, or one that did not permit the call.</summary>
	NoLicense,

	/// <summary>File not present at specified path.</summary>
	FileNotFound,

	/// <summary>File I/O write or read error.</summary>
	IOError,

	/// <summary>One or more argument bits are invalid.</summary>
	InvalidArgument,

	/// <summary>Filename is blank or too long.</summary>
	BadFilename,

	/// <summary>No sensors in the calling context, physical or logical.</summary>
	NoSensor,

	/// <summary>Tried to make a concurrent 3D view commit that is not permitted by FAPI.</summary>
	SerialViewer,

	/// <summary>Exception in Job execution.</summary>
	JobFailure,

	/// <summary>Exception for Layout execution. Robot mismatch or no FL/FLB post process.</summary>
	NestingFailure,

	/// <summary>Specified part could not be added to the Layout job.</summary>
	MissingPart,

	/// <summary>Order of parts at Dispenser does not match FX files.</summary>
	OrderStack,

	/// <summary>Batch was not accommodating for requested R bend.</summary>
	BatchOptOut,

	/// <summary>Batch was not accommodating for requested Tool bend.</summary>
	BatchDifferentTool,

	/// <summary>File ends prematurely or otherwise is not a readable NC.</summary>
	ReadError,

	/// <summary>Filter was an impossible combination of 3D bits.</summary>
	BadFilter,

	/// <summary>Functionality features Experimental code.</summary>
	ExperimentalCode,

	/// <summary>Unexpected internal failure.</summary>
	InternalError,

	#endregion
}
