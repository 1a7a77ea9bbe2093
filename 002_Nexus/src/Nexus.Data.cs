/*
 * Defines the plain data shapes exchanged as JSON. Request types carry parts, sheets and file
 * names in, and response types carry per-part calculations and nest results out. Requests name
 * machines and materials by string, while responses nest objects: a PartResponse holds
 * PartCalculation entries, each with per-machine tooling info and optional sub-calculations, and a
 * ResponseOutput holds sheets that each list their placed parts. No type here has behaviour, and
 * the only serialization control is the property ordering on ToolingInfo.
 */
using System.Text.Json.Serialization;
using Part = Nexus.Data.NestPart;
namespace Nexus
{
    namespace Data
    {
        public class PartsRequest
        {
            public string GUID { get; set; } = "";
            public List<Part> Parts { get; set; } = new List<Part>();
        }


        public class RawMaterial
        {
            /// <summary>
            /// Name and Thickness are required init-only members, so an object initializer must set
            /// them and they cannot change afterwards. Material, AlternateNames and BridgeGap have
            /// no defaults and stay null or zero unless set.
            /// </summary>
            public required string Name { get; init; }
            public string Material { get; set; }
            public required float Thickness { get; init; }
            public string[] AlternateNames { get; set; }
            public double BridgeGap { get; set; }
        }

        public class Machine
        {
            public int ID { get; set; }
            public string Name { get; set; } = "";
            public string Brand { get; set; } = "";
            public string Technology { get; set; } = "";
            public string Process { get; set; } = "";
            public string NCExtension { get; set; } = "";
        }

        internal record EnumDescription(string Value, string Description);

        /// <summary>
        /// Machine and RawMaterial are plain strings, so the request refers to them by text rather
        /// than holding Machine or RawMaterial instances. Each part and sheet also carries its own
        /// RawMaterial string.
        /// </summary>
        public class NestRequest
        {
            public string Name { get; set; } = "";
            public string OutputDir { get; set; } = "";
            public List<NestPart> Parts { get; set; } = new List<NestPart> { };
            public List<NestSheet> Sheets { get; set; } = new List<NestSheet> { };
            public string Machine { get; set; } = "";
            public string RawMaterial { get; set; } = "";
        }

        public class NestPart
        {
            public int Quantity { get; set; }
            public string GUID { get; set; } = "";
            public string Name { get; set; } = "";
            public string PONumber { get; set; } = "";
            public string FullFileName { get; set; } = "";
            public string AllowedRotation { get; set; } = "";
            public string RawMaterial { get; set; } = "";
        }
        public class NestSheet
        {
            public int Quantity { get; set; }
            public float Length { get; set; }
            public float Width { get; set; }
            public int Priority { get; set; }
            public string RawMaterial { get; set; } = "";
        }

        public class PartInfoRequest
        {
            public string GUID { get; set; } = "";
            public string FullFileName { get; set; } = "";
        }
        /// <summary>
        /// These readonly record structs are immutable, compare by value and are copied on
        /// assignment, so a size read from a property cannot be altered in place.
        /// </summary>
        public readonly record struct Size2(float X, float Y);
        public readonly record struct Size3(float X, float Y, float Z);

        /// <summary>
        /// PartResponse and the calculation types below set no defaults, so their strings, arrays
        /// and lists are null until assigned.
        /// </summary>
        internal class PartResponse
        {
            public string GUID { get; set; }
            public List<PartCalculation> PartCalculations { get; set; }
        }

        internal class PartCalculation
        {
            public string GUID { get; set; }
            public string FullFileName { get; set; }
            public string RawMaterial { get; set; }
            public MachineToolInfo Machines { get; set; }
            public int Quantity { get; set; }
            public string GrainDirection { get; set; }
            public string AllowedRotation { get; set; }
            public int ModelPartNumber { get; set; }
            public float FlatX { get; set; }
            public float FlatY { get; set; }
            public float Thickness { get; set; }
            public int NumberOfBends { get; set; }
            /// <summary>
            /// It is nullable so that an unset value stays null, distinct from an explicit false.
            /// </summary>
            public bool? HasNonHandledSheetMetalFeatures { get; set; }
            public string OutputFilePath { get; set; }
            public string State { get; set; }
            public string[] ErrorMessages { get; set; }
            public string[] WarningMessages { get; set; }
            /// <summary>
            /// Each sub-component is itself a PartCalculation, so results can form a tree of any
            /// depth.
            /// </summary>
            public PartCalculation[] SubComponents { get; set; }
        }

        internal class MachineToolInfo
        {
            public List<CutMachineToolingInfo> Cutting { get; set; }
            public List<BendMachineToolingInfo> Bending { get; set; }
            public List<FormMachineToolInfo> Forming { get; set; }
        }

        /// <summary>
        /// JsonPropertyOrder sorts serialized properties by ascending order, and unmarked ones
        /// count as zero. For a CutMachineToolingInfo this writes MachineID (-2), then State (-1),
        /// then the three cut fields (0), and Messages (1) last.
        /// </summary>
        internal class ToolingInfo
        {
            [JsonPropertyOrder(-2)]
            public int MachineID { get; set; }
            [JsonPropertyOrder(-1)]
            public string State { get; set; }
            [JsonPropertyOrder(1)]
            public string[] Messages { get; set; }
        }

        internal class CutMachineToolingInfo : ToolingInfo
        {
            public float EstimatedCutTime { get; set; }
            public float CutLength { get; set; }
            public int PierceCount { get; set; }
        }

        internal class BendMachineToolingInfo : ToolingInfo
        {
            public int Bends { get; set; }
        }

        /// <summary>
        /// It does not derive from ToolingInfo, so it serializes only MachineID, without State or
        /// Messages.
        /// </summary>
        internal class FormMachineToolInfo
        {
            public int MachineID { get; set; }
        }

        internal class ResponseOutput
        {
            public string Name { get; set; }
            public string Machine { get; set; }
            public string RawMaterial { get; set; }
            public string OutputDir { get; set; }
            public string[] Errors { get; set; }
            /// <summary>
            /// Sheets starts as an empty list, so callers can add sheets without a null check.
            /// </summary>
            public List<NSheet> Sheets { get; set; } = new List<NSheet>();
        }

        internal class NSheet
        {
            public string Name { get; set; }
            public int Copies { get; set; }
            public double UtilizationArea { get; set; }
            public double UnusedArea { get; set; }
            public double EstimatedTime { get; set; }
            public Size2 SheetSize { get; set; }
            public List<NPart> NestParts { get; set; }
        }

        internal class NPart
        {
            public string GUID { get; set; }
            public string Name { get; set; }
            public string FullFileName { get; set; }
            public int Quantity { get; set; }
        }

        /// <summary>
        /// Unlike the other response types, this one is public. Flat holds a two-dimensional size
        /// and Model a three-dimensional one; both are value types that default to all zeros.
        /// </summary>
        public class PartInfoResponse
        {
            public string DrawingMaterial { get; set; }
            public float Thickness { get; set; }
            public string MaterialName { get; set; }
            public Size2 Flat { get; set; }
            public Size3 Model { get; set; }
            public string GUID { get; set; } = "";
        }
    }

}
