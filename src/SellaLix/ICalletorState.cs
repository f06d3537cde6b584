/*
 * State contract with enter, update and exit hooks, identified by an enum-like struct id.
 */
using System;

namespace SellaLix
{
    public interface ICalletorState<T> where T : struct, IConvertible
    {
        void OnEnterState();
        
        void UpdateState();

        void OnExitState();

        T GetStateId();
    }
}
