/*
 * Single-member enum whose only value, Nil, is zero.
 */
namespace Dradetor.API;

public enum Id { Nil }
