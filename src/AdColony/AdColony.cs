/*
 * Defines three integer-backed enums for gender, marital status and education level; each uses
 * Unknown as zero, so default-initialized values read as Unknown.
 */
using System;
using UnityEngine;

namespace AdColony {
	public enum AdMetadataGenderType
	{
		Unknown = 0,
		Male    = 1,
		Female  = 2
	}

	public enum AdMetadataMaritalStatusType
	{
		Unknown = 0,
		Single  = 1,
		Married = 2
	}

	public enum AdMetadataEducationLevelType
	{
		Unknown         = 0,
		GradeSchool     = 1,
		SomeHighSchool  = 2,
		HighSchool      = 3,
		SomeCollege     = 4,
		AssociateDegree = 5,
		BachelorDegree  = 6,
		GraduateDegree  = 7
	}
}
