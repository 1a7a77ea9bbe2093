namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Checks that a buffer from IBitWriter can be read safely: every table, field and vector a
    /// rule names must lie inside the buffer and be aligned. The rules (ConstraintDispatcher and
    /// the validators) call HasField, then one check per field, then IsFieldSet.
    /// </summary>
    public class IFieldReader
    {
        // Deeper nesting than this is taken for a loop of tables pointing at each other.
        private const int MaxDepth = 64;

        private readonly IBitReader buffer;

        private int depth;

        public IFieldReader(IBitReader buffer)
        {
            this.buffer = buffer;
        }

        /// <summary>
        /// Opens the check of the table at tablePos: the table and its vtable must be aligned and
        /// inside the buffer.
        /// </summary>
        public bool HasField(uint tablePos)
        {
            depth++;
            if (depth > MaxDepth || !CheckScalar(tablePos, 4))
            {
                return false;
            }
            long vtable = tablePos - (long)buffer.ReadInt32((int)tablePos);
            if (vtable < 0 || !CheckScalar((ulong)vtable, 2))
            {
                return false;
            }
            ushort vtableSize = buffer.ReadUInt16((int)vtable);
            return CheckAlignment(vtableSize, 2) && CheckElement((ulong)vtable, vtableSize);
        }

        public bool HasConstraint(uint tablePos) => HasField(tablePos);

        public bool LR4SJB6ePHGw2r87BtPMJn(uint tablePos) => HasField(tablePos);

        /// <summary>
        /// Closes the check HasField opened.
        /// </summary>
        public bool IsFieldSet(uint tablePos)
        {
            depth--;
            return true;
        }

        public bool IsConstraintEnabled(uint tablePos) => IsFieldSet(tablePos);

        public bool TzTm_iQBjAUs4ByfPFKv(uint tablePos) => IsFieldSet(tablePos);

        /// <summary>
        /// The inline field at slot must hold size bytes aligned to align; an absent field passes
        /// unless required.
        /// </summary>
        public bool VerifyField(uint tablePos, short slot, ulong size, ulong align, bool required)
        {
            ushort offset = GetFieldOffset(tablePos, slot);
            if (offset == 0)
            {
                return !required;
            }
            return CheckAlignment(tablePos + (ulong)offset, align) && CheckElement(tablePos + (ulong)offset, size);
        }

        public bool MatchesMask(uint tablePos, short slot, ulong size, ulong align, bool required) => VerifyField(tablePos, slot, size, align, required);

        public bool ve(uint tablePos, short slot, ulong size, ulong align, bool required) => VerifyField(tablePos, slot, size, align, required);

        /// <summary>
        /// The field at slot points to a sub-table, which validator then checks.
        /// </summary>
        public bool ValidateWith(uint tablePos, short slot, HandleValidator validator, bool required)
        {
            ulong target;
            if (!FollowOffset(tablePos, slot, out target))
            {
                return false;
            }
            if (target == 0)
            {
                return !required;
            }
            return target <= uint.MaxValue && validator(this, (uint)target);
        }

        /// <summary>
        /// The field at slot points to a vector of elementSize-byte elements, which must fit in
        /// the buffer with its count.
        /// </summary>
        public bool VerifyVector(uint tablePos, short slot, ulong elementSize, bool required)
        {
            ulong vector;
            if (!FollowOffset(tablePos, slot, out vector))
            {
                return false;
            }
            if (vector == 0)
            {
                return !required;
            }
            return CheckScalar(vector, 4) && CheckElement(vector + 4, buffer.ReadUInt32((int)vector) * elementSize);
        }

        /// <summary>
        /// Gives in target what the offset field at slot points to, 0 when the field is absent;
        /// false when the offset itself lies outside the buffer.
        /// </summary>
        private bool FollowOffset(uint tablePos, short slot, out ulong target)
        {
            target = 0;
            ushort offset = GetFieldOffset(tablePos, slot);
            if (offset == 0)
            {
                return true;
            }
            ulong position = tablePos + (ulong)offset;
            if (!CheckScalar(position, 4))
            {
                return false;
            }
            target = position + buffer.ReadUInt32((int)position);
            return true;
        }

        /// <summary>
        /// Runs only after HasField has checked the vtable.
        /// </summary>
        private ushort GetFieldOffset(uint tablePos, short slot)
        {
            int vtable = (int)tablePos - buffer.ReadInt32((int)tablePos);
            return slot < buffer.ReadUInt16(vtable) ? buffer.ReadUInt16(vtable + slot) : (ushort)0;
        }

        private bool CheckAlignment(ulong position, ulong align)
        {
            return (position & (align - 1)) == 0;
        }

        private bool CheckElement(ulong position, ulong size)
        {
            ulong length = (ulong)buffer.Length();
            return position <= length && size <= length - position;
        }

        private bool CheckScalar(ulong position, ulong size)
        {
            return CheckAlignment(position, size) && CheckElement(position, size);
        }
    }
}
