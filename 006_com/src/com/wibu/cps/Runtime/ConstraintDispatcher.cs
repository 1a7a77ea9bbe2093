// The rules below under the names of their opcodes.
using RuleTypeOne = com.wibu.cps.Runtime.BitMaskValidatorC;
using RuleTypeSix = com.wibu.cps.Runtime.BitMaskValidatorD;
using RuleTypeThirteen = com.wibu.cps.Runtime.FieldTable;
using RuleTypeSixteen = com.wibu.cps.Runtime.ByteFieldValidator;
using RuleTypeSeven = com.wibu.cps.Runtime.FlagChecker;

namespace com.wibu.cps.Runtime
{
	/// <summary>
	/// Routes a one-byte opcode to the validator for that rule kind and returns its verdict;
	/// several opcodes share identical validator code.
	/// </summary>
	public static class ConstraintDispatcher
	{
		public static bool DispatchConstraint(IFieldReader reader, byte instruction, uint constraintId)
		{
			// Starts as true, so only a case that runs a validator can yield false.
			bool result = true;
			switch ((Instruction)instruction)
			{
			case Instruction.Op4:
				result = ExtendedFieldValidator.IsValidExtendedField(reader, constraintId);
				break;
			case Instruction.Op5:
				result = RuleTypeFive.IsValid(reader, constraintId);
				break;
			case Instruction.Op8:
				result = RuleTypeEight.IsValid(reader, constraintId);
				break;
			case Instruction.Op10:
				result = Int32FieldRule.IsValidInt32Field(reader, constraintId);
				break;
			case Instruction.Op12:
				result = Int32FieldChecker.IsValidInt32Field(reader, constraintId);
				break;
			case Instruction.Op13:
				result = RuleTypeThirteen.IsValid(reader, constraintId);
				break;
			case Instruction.Op14:
				result = Int64FieldValidator.IsValidInt64Field(reader, constraintId);
				break;
			case Instruction.Op15:
				result = HandleValidation.IsHandleValid(reader, constraintId);
				break;
			case Instruction.Op16:
				result = RuleTypeSixteen.IsValid(reader, constraintId);
				break;
			// Opcodes without a case, including byte values with no Instruction member, pass as
			// valid; placing this label mid-switch changes nothing.
			default:
				result = true;
				break;
			case Instruction.Op1:
				// Opcodes 1 and 6 run identical checks with both mask arguments set to 1, while
				// opcode 11 uses 4.
				result = RuleTypeOne.IsValid(reader, constraintId);
				break;
			case Instruction.Op2:
				result = Int32FieldValidator.IsValidInt32Field(reader, constraintId);
				break;
			case Instruction.Op3:
				// Opcodes 3 and 12 run identical code, each checking fields through
				// FieldTable.IsValidHandle.
				result = BitMaskValidatorE.ValidateFlags(reader, constraintId);
				break;
			case Instruction.Op6:
				result = RuleTypeSix.IsValid(reader, constraintId);
				break;
			case Instruction.Op7:
				result = RuleTypeSeven.IsAllowed(reader, constraintId);
				break;
			case Instruction.Op9:
				result = HandleChecks.IsHandleValid(reader, constraintId);
				break;
			case Instruction.Op11:
				result = BitMaskValidatorA.ValidateFlags(reader, constraintId);
				break;
			}
			return result;
		}
	}
}
