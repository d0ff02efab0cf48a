/*
 * Final error sink that logs an exception with all its inner exceptions and then reports it.
 */
using System;
using System.Text;
using Domain.AppliReport;
using Domain.Config;
using Domain.BL.Log;

namespace Domain.BL.Error {
	public static class ErrorHandler
	{
		/// <summary>
		/// Swallows every failure from logging or reporting, so calling this never throws.
		/// </summary>
		public static void Handle(Exception e)
		{
			//エラー報告

			try {
				Resolver.Logging.Error("CAUGHT ERROR", BuildLog(e));

				AppliReportService.NotifyError(e);
			} catch {
			}
		}

		static string BuildLog(Exception e)
		{
			if (e == null) throw new ArgumentNullException("e");

			var log = new StringBuilder();
			var current = e;
			// Appends each exception in the inner-exception chain, outermost first.
			do
			{
				log.AppendLine(current.ToString());
				current = current.InnerException;
			} while (current != null);
			return log.ToString();
		}
	}
}
