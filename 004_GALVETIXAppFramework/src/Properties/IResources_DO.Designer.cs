namespace GALVETIX.AppFramework.Properties
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
	public interface IResources_DO
	{
		string txtExceptionBaseClass { get; }
		string txtExceptionBaseClassWidget { get; }
		string txtExceptionGlobalActionFromMyself { get; }
		string txtExceptionRegisterGlobalAction { get; }
		string txtExceptionUnchandled { get; }
		string txtExceptionWidgetAdd { get; }
		string txtTel_BtnTip_AddColumn { get; }
		string txtTel_BtnTip_AddRow { get; }
		string txtTel_BtnTip_DivideWidget { get; }
		string txtTel_BtnTip_UniteWidget { get; }
	}
}
