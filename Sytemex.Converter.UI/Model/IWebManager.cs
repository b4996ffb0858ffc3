/*
 * Declares the contract for web tasks: opening the home page, checking for a newer version and
 * downloading it. The version found by the last check and the last exception are kept as read-only
 * state, and UpdateCheckStatus is the result type of CheckUpdates.
 */
using System;

namespace Sytemex.Converter.UI.Model
{
    /// <summary>
    /// Outcome of an update check; callers branch on the value CheckUpdates returns.
    /// </summary>
    public enum UpdateCheckStatus
    {
        YourVersionIsAlright,
        YourVersionIsOld,
        Unknown,
        Except
    }

    public interface IWebManager
    {
        /// <summary>
        /// Версия, получаемая последней проверкой обновления
        /// </summary>
        Version NewExeVersion { get; }
        /// <summary>
        /// Последнее исключение, возникшее в webManipulator
        /// </summary>
        Exception LastException { get; }
        /// <summary>
        /// Url домашней страницы
        /// </summary>
        string HomeUrl { get; }
        /// <summary>
        /// Путь сохранения новой версии
        /// </summary>
        string DownloadLocation { get; }
        /// <summary>
        /// Открыть домашнюю страницу
        /// </summary>
        /// <returns>true,если удалось</returns>
        bool OpenHomeUrl();
        /// <summary>
        /// проверка обновлений
        /// </summary>
        /// <param name="forced">очистить информацию о дате последней проверки, если true</param>
        /// <returns>Статус</returns>
        UpdateCheckStatus CheckUpdates(bool forced);
        /// <summary>
        /// Загружает новую версию
        /// </summary>
        /// <returns>true: скачан удачно</returns>
        bool DownloadNewVersion();

    }
}
