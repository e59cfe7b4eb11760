namespace Teldalor.UI3D
{
    /// <summary>
    /// Состояние кнопки относительно курсора мыши.
    /// </summary>
    public enum ButtonState
    {
        /// <summary>
        /// Курсор вне кнопки.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Курсор внутри кнопки.
        /// </summary>
        Hovered = 1,
        /// <summary>
        /// Курсор внутри кнопки, клавиша мыши нажата.
        /// </summary>
        Pressed = 2,
        /// <summary>
        /// Переход из нажатого состояния в состояние с курсором внутри (щелчок).
        /// </summary>
        PressedToHovered = 3,
    }
}
