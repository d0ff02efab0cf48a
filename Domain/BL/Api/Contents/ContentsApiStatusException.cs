/*
 * Exception carrying a ContentsApiStatus. The message embeds the status's GetName() text, and the
 * second constructor also keeps the inner exception as the cause.
 */
#region

using System;
using Core.Extensions;

#endregion

namespace Domain.BL.Api.Contents
{
    internal class ContentsApiStatusException : Exception
    {
        /// <summary>
        /// Set only by the constructors and exposed read-only through Status.
        /// </summary>
        private readonly ContentsApiStatus status;

        public ContentsApiStatus Status 
        {
            get { return this.status; }
        }

        public ContentsApiStatusException(ContentsApiStatus status)
            : base(string.Format("Status error! [{0}]", status.GetName()))
        {
            this.status = status;
        }
        public ContentsApiStatusException(ContentsApiStatus status, Exception inner)
            : base(string.Format("Status error! [{0}]", status.GetName()), inner)
        {
            this.status = status;
        }
    }
}
