/*
 * Execution environments: Local is 0 and therefore the default, followed by Test and Production.
 */
using System;

namespace Domain.Config.ExecutionEnvironment
{
    public enum Environment
    {
        Local = 0,
        Test = 1,
        Production = 2
    }
}
