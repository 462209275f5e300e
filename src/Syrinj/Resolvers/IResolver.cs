/*
 * A resolver returns an object for a given Injectable, typed only as object.
 */
using Syrinj.Injection;

namespace Syrinj.Resolvers
{
    public interface IResolver
    {
	    object Resolve(Injectable injectable);
    }
}
