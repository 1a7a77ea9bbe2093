/*
 * Short-backed error codes; after UntooledPlines (4001) each member counts up to 4010.
 */
namespace Dradetor.API;

public enum ErrorCode : short { Undef = -1, OK = 0, MissingCondition = 4000, UntooledPlines = 4001, SlugsFound, PartTooThick, PartHasFormings, CAMMaterialMismatch, UntooledForms, InsufficientWirejoints, TinyContours, PoorCommonline, CustomToolMissing }
