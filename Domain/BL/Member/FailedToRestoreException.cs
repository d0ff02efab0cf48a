/*
 * Thrown by MemberRepository.RestoreAsync when the server reports no restorable data.
 */
namespace Domain.BL.Member
{
    using System;

    public class FailedToRestoreException : Exception
    {
        public FailedToRestoreException() : base("Not Found Restore Data!")
        {
        }
    }
}
