using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Markup;
/// <summary>
/// Библиотека ресурсов локализации
/// </summary>
namespace GALVETIX.Common.WPF.Properties
{
    /// <summary>
    /// Интерфейс для класса <see cref="GALVETIX.Common.WPF.Properties.Resources_DO"/>.
    /// </summary>
    /// <remarks>
    /// 	<para>Этот класс был автоматически создан с помощью программы LocalizationTool2.LocalizationCore.</para>
    /// 	<para>Чтобы добавить или удалить строку, отредактируйте соответствующие файлы .resx и перезапустите программу.<br/>
    /// <li><c>Resources_DO.resx</c> - ключи ресурса для языка проекта по умолчанию.</li>
    /// <example>Если вы хотите добавить изображения в библиотеку ресурсов, вы должны:
    /// 	<list type="bullet">
    /// 		<item>
    /// 			<description>Скопируйте выбранное изображение в папку Resources и установите для него ActionKey 'Resource'.</description>
    /// 		</item>
    /// 		<item>
    /// 			<description>Выполните сохранение в <c>Resources_DO.resx</c> как <c>file+ref</c> со значениями ключей как относительный путь к файлу, без расширения файла <c>.png</c> и расширить префикс с помощью <c>@</c>.</description>
    /// 		</item>
    /// 		<item>
    /// 			<description>Пример: <c>@Resources\\imgResources_128.png</c>пути в ресурсном файле станут <c>Resources\\imgResources_128</c> .</description>
    /// 		</item>
    /// 	</list>
    ///  </example>	</li></para>
    /// </remarks>
    [GeneratedCode("LocalizationTool2.LocalizationCore", "1.0.0.0")]
    public interface IResources_DO
    {
        #region Property Get Methods

        /// <summary />
        string err_EnLocalization { get; }
        /// <summary />
        string err_OvrLocalization { get; }
        /// <summary />
        string txtDateTimeCommonConverter_Today { get; }
        /// <summary />
        string txtDateTimeCommonConverter_Yesterday { get; }
        #endregion
    }
}
