namespace normeto.libs.DirectMail_Base
{
    /// <summary>
    /// The per-employee Direct Mail settings, as stored in the employee record.
    /// </summary>
    public static class DirectMail_EmpIntegrationBase
    {
        /// <summary>
        /// Values of Employee.directMail_enabledForUser. An employee record without the setting
        /// reads 0, which follows the employee's own rights.
        /// </summary>
        public static class DirectMail_EmpIntegrationBase_EnabledForUser
        {
            public const int DefaultFromEmpSetting = 0;
            public const int EnabledWithApproval = 1;
        }
    }
}
