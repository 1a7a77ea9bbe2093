/*
 * Save events that can trigger actions, and output message levels rising from Chatter to Error.
 */
namespace Flux.API
{
	public enum ETrigger
	{
		PartSaved, // storage: Cutting/CuttingParts
		JobSaved, // Cutting/CuttingJobs
		PartInJobSaved, // Cutting/CuttingPartsInJobs
		NestJobSaved,
		PartCreated,
	}

	public enum EOut
	{
		Chatter,
		Info,
		Warning,
		Error
	}
}
