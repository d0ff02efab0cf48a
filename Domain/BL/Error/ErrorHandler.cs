using System;
using System.Text;
using Domain.AppliReport;
using Domain.Config;
using Domain.BL.Log;

namespace Domain.BL.Error {
	public static class ErrorHandler
	{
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
			var x = e;
			do
			{
				log.AppendLine(x.ToString());
				x = x.InnerException;
			} while (x != null);
			return log.ToString();
		}
	}
}
