using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing;

namespace Teldalor.UI3D
{
    /// <summary>
    /// Кнопка с текстом.
    /// </summary>
    public class Button : Element
    {
        public string Text;
        /// <summary>
        /// Цвет рамки кнопки в нормальном состоянии курсора.
        /// </summary>
        public Color BorderColor;
        /// <summary>
        /// Цвет заливки кнопки в нормальном состоянии курсора.
        /// </summary>
        public Color FillColor;
        /// <summary>
        /// Цвет текста кнопки в нормальном состоянии курсора.
        /// </summary>
        public Color TextColor;
        /// <summary>
        /// Цвет рамки кнопки с курсором мыши внутри.
        /// </summary>
        public Color HoveredBorderColor;
        /// <summary>
        /// Цвет заливки кнопки с курсором мыши внутри.
        /// </summary>
        public Color HoveredFillColor;
        /// <summary>
        /// Цвет текста кнопки с курсором мыши внутри.
        /// </summary>
        public Color HoveredTextColor;
        /// <summary>
        /// Цвет рамки кнопки с курсором мыши внутри, в то время, когда была нажата одна из клавиш мыши.
        /// </summary>
        public Color PressedBorderColor;
        /// <summary>
        /// Цвет заливки кнопки с курсором мыши внутри, в то время, когда была нажата одна из клавиш мыши.
        /// </summary>
        public Color PressedFillColor;
        /// <summary>
        /// Цвет текста кнопки с курсором мыши внутри, в то время, когда была нажата одна из клавиш мыши.
        /// </summary>
        public Color PressedTextColor;

        /// <summary>
        /// Не используется.
        /// </summary>
        public Surface Picture;
        /// <summary>
        /// Не используется.
        /// </summary>
        public Surface HoveredPicture;
        /// <summary>
        /// Не используется.
        /// </summary>
        public Surface PressedPicture;

        public Simulation.State<ButtonState> State;
        Simulation.Diff<ButtonState> dState;
        public Simulation.Cached<bool> OnMouseClick;

        /// <summary>
        /// Конструктор. Вызывается из основной программы.
        /// </summary>
		/// <param name="form">В указанной форме будет отображена кнопка</param>
        /// <param name="x">Координата X левого верхнего угла кнопки.</param>
        /// <param name="y">Координата Y левого верхнего угла кнопки.</param>
        /// <param name="dx">Ширина кнопки.</param>
        /// <param name="dy">Высота кнопки.</param>
		public Button(Form form, int x, int y, int dx, int dy) : base(x, y, dx, dy) {
            form.Children.Add(this);
            this.Parent = form;

            Text = "Button";
            BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
            FillColor = Color.FromArgb(unchecked((int)0xFF000000));
            TextColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
            HoveredBorderColor = Color.FromArgb(unchecked((int)0xFFFF0000));
            HoveredFillColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
            HoveredTextColor = Color.FromArgb(unchecked((int)0xFFFF0000));
            PressedBorderColor = Color.FromArgb(unchecked((int)0xFF00FF00));
            PressedFillColor = Color.FromArgb(unchecked((int)0xFFFF0000));
            PressedTextColor = Color.FromArgb(unchecked((int)0xFF0000FF));

			// Next state from the previous one, once per update. A disabled button (TrueEnabled
			// false) is always Normal. From Normal or Hovered, a held left button inside gives
			// Pressed; from Pressed, only releasing the button leaves it, to Hovered if still
			// inside, otherwise Normal. So pressing outside and dragging in gives Pressed, and
			// dragging out while held stays Pressed.
			State = new Simulation.State<ButtonState>(ButtonState.Normal,
                state => TrueEnabled ? (state == ButtonState.Normal) ? (MouseInside ? (Core.TheCore.MouseLeftButton ? ButtonState.Pressed : ButtonState.Hovered) : ButtonState.Normal)
                                                      : (state == ButtonState.Hovered) ? (MouseInside ? (Core.TheCore.MouseLeftButton ? ButtonState.Pressed : ButtonState.Hovered) : ButtonState.Normal)
                                                        : (state == ButtonState.Pressed) ? (Core.TheCore.MouseLeftButton ? ButtonState.Pressed : (MouseInside ? ButtonState.Hovered : ButtonState.Normal))
                                                                                         : ButtonState.Normal
                                       : ButtonState.Normal);
            // This sets the static FuncSub shared by every Diff<ButtonState>, so each new Button
            // overwrites it with the same rule. It maps the pair (current Hovered, previous
            // Pressed) to PressedToHovered and otherwise yields the current state unchanged.
            Simulation.Diff<ButtonState>.FuncSub = (a, b) => ((a == ButtonState.Hovered) && (b == ButtonState.Pressed) ? ButtonState.PressedToHovered : a);
            // Starts from Normal and reads State each update, so a release inside the button shows
            // up here as PressedToHovered.
            dState = new Simulation.Diff<ButtonState>(ButtonState.Normal, () => State);
				
			// True only on the update where the button went from Pressed to Hovered, meaning
			// released while inside. A release outside moves Pressed to Normal and is not a click.
			OnMouseClick = new Simulation.Cached<bool>(() => ((dState == ButtonState.PressedToHovered)));
        }
        /// <summary>
        /// Removes this button's State, dState and OnMouseClick before the base element's own
        /// simulation.
        /// </summary>
        public override void RemoveSimulation()
        {
            // Each simulation value is removed along with the button, so the main loop stops
            // refreshing values that belong to an element it has dropped.
            State.Remove();
            dState.Remove();
            OnMouseClick.Remove();
            base.RemoveSimulation();
        }

        public override Element Update() {
            return null;
        }

        public override void Render(Device dev) {
            // If State matches none of the three cases, both colours stay default(Color), which is
            // transparent black.
            Color c = new Color(), c2 = new Color();
            //рамка и заливка
            if (State == ButtonState.Normal)
            {
                c = BorderColor;
                c2 = FillColor;
            }
            if (State == ButtonState.Hovered)
            {
                c = HoveredBorderColor;
                c2 = HoveredFillColor;
            }
            if (State == ButtonState.Pressed)
            {
                c = PressedBorderColor;
                c2 = PressedFillColor;
            }
            // The fill is drawn before the border so the border stays visible on top of it.
            Core.FillRect(dev, FullX, FullY, FullX + DX, FullY + DY, c2);
            Core.DrawRect(dev, FullX, FullY, FullX + DX, FullY + DY, c);
            //текст
            Color ft = new Color();
            // PressedToHovered is only ever produced by dState, so State itself has just the three
            // cases checked here.
            if (State == ButtonState.Normal) ft = TextColor;
            if (State == ButtonState.Hovered) ft = HoveredTextColor;
            if (State == ButtonState.Pressed) ft = PressedTextColor;
            // A null sprite lets D3DX draw the text on its own. The text is centred both ways
            // inside the button rectangle.
            Core.TheCore.D3DXFont.DrawText(null, Text, new System.Drawing.Rectangle(FullX, FullY, DX, DY),
                DrawTextFormat.Center | DrawTextFormat.VerticalCenter, ft);
        }
    }

    /// <summary>
    /// Текстовое поле.
    /// </summary>
    public class TextBox : Element
    {

        /// <summary>
        /// Read once per Render, so a delegate bound to changing data is shown current without
        /// copying.
        /// </summary>
        public Simulation.Bind<string> Text;
        /// <summary>
        /// Цвет рамки текстового поля.
        /// </summary>
        public Color BorderColor;
        /// <summary>
        /// Цвет заливки текстового поля.
        /// </summary>
        public Color FillColor;
        /// <summary>
        /// Цвет текста.
        /// </summary>
        public Color TextColor;
        /// <summary>
        /// Если <code>true</code>, фон прозрачен.
        /// </summary>
        public bool Transparent;
        
        /// <summary>
        /// Конструктор. Вызывается из основной программы.
        /// </summary>
        /// <param name="form">В указанной форме будет отображено текстовое поле.</param>
        /// <param name="x">Координата X левого верхнего угла текстового поля.</param>
        /// <param name="y">Координата Y левого верхнего угла текстового поля.</param>
        /// <param name="dx">Ширина текстового поля.</param>
        /// <param name="dy">Высота текстового поля.</param>
        public TextBox(Form form, int x, int y, int dx, int dy) : base(x, y, dx, dy)
        {
            form.Children.Add(this);
            this.Parent = form;

            BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
            FillColor = Color.FromArgb(unchecked((int)0xFF000000));
            TextColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
            Transparent = false;
        }

        public override Element Update()
        {
            return null;
        }

        public override void Render(Device dev)
        {
            if (!Transparent)
            {
                //рамка и заливка
                Core.FillRect(dev, FullX, FullY, FullX + DX, FullY + DY, FillColor);
                Core.DrawRect(dev, FullX, FullY, FullX + DX, FullY + DY, BorderColor);
            }
            //текст
            Core.TheCore.D3DXFont.DrawText(null, Text(), new System.Drawing.Rectangle(FullX + 5, FullY + 5, DX - 10, DY - 10),
                DrawTextFormat.WordBreak | DrawTextFormat.Left | DrawTextFormat.Top, TextColor);
        }
    }

    /// <summary>
    /// Список.
    /// </summary>
    public class ListBox : Element
    {

        /// <summary>
        /// Список элементов в списке.<br/>
        /// Вложенные списки — строки.<br/>
        /// Шаг по второму индексу — столбцы.
        /// </summary>
        public List<List<string>> Items = new List<List<string>>();
        /// <summary>
        /// Цвет рамки списка.
        /// </summary>
        public Color BorderColor;
        /// <summary>
        /// Цвет заливки списка.
        /// </summary>
        public Color FillColor;
        /// <summary>
        /// Цвет текста.
        /// </summary>
        public Color TextColor;
        /// <summary>
        /// Список координат X начала столбцов относительно левого верхнего угла списка.
        /// </summary>
        public List<int> ColumnsX = new List<int>();
        /// <summary>
        /// Цвет рамки выделенного элемента списка.
        /// </summary>
        public Color SelectedBorderColor;
        /// <summary>
        /// Цвет заливки выделенного элемента списка.
        /// </summary>
        public Color SelectedFillColor;
        /// <summary>
        /// Цвет текста выделенного элемента списка.
        /// </summary>
        public Color SelectedTextColor;
        /// <summary>
        /// Если <code>true</code>, фон прозрачен.
        /// </summary>
        public bool Transparent;
        /// <summary>
        /// Номер выделенного элемента списка.
        /// </summary>
        public int? SelectedIndex;
        /// <summary>
        /// Высота одной строки.
        /// </summary>
        public int LineDY;
        
        /// <summary>
        /// Конструктор. Вызывается из основной программы.
        /// </summary>
        /// <param name="form">В указанной форме будет отображен список.</param>
        /// <param name="x">Координата X левого верхнего угла списка.</param>
        /// <param name="y">Координата Y левого верхнего угла списка.</param>
        /// <param name="dx">Ширина списка.</param>
        /// <param name="dy">Высота списка.</param>
        public ListBox(Form form, int x, int y, int dx, int dy) : base(x, y, dx, dy)
        {
            form.Children.Add(this);
            this.Parent = form;

            BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
            FillColor = Color.FromArgb(unchecked((int)0xFF000000));
            TextColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
            SelectedBorderColor = Color.FromArgb(unchecked((int)0xFFFF0000));
            SelectedFillColor = Color.FromArgb(unchecked((int)0xFFFFFF00));
            SelectedTextColor = Color.FromArgb(unchecked((int)0xFF000000));
            Transparent = false;
            SelectedIndex = null;
            LineDY = 15;
        }

        public override Element Update()
        {
            // A row is picked only on the frame the press begins inside the list. MouseY is taken
            // relative to the list, so with LineDY 15 a MouseY of 31 gives row 2. LineDY of 0
            // would throw here.
            if (Core.TheCore.MouseLeftButton && OnMouseButtonDown) SelectedIndex = MouseY / LineDY;
            // A click below the last row, or Items shrinking afterwards, clears the selection
            // instead of keeping an index past the end.
            if ((SelectedIndex >= Items.Count) && (SelectedIndex != null)) SelectedIndex = null;
            return null;
        }

        public override void Render(Device dev)
        {
            if (!Transparent)
            {
                //рамка и заливка
                Core.FillRect(dev, FullX, FullY, FullX + DX, FullY + DY, FillColor);
                Core.DrawRect(dev, FullX, FullY, FullX + DX, FullY + DY, BorderColor);
            }
            for (int i = 0; i < Items.Count; i++)
            {
                // The highlight is drawn before the text of the same row so the text lands on top
                // of it.
                if (SelectedIndex != null)
                    if (SelectedIndex == i)
                    {
                        //рамка и заливка выделенной строки
                        Core.FillRect(dev, FullX, FullY + SelectedIndex.Value * LineDY, FullX + DX, FullY + SelectedIndex.Value * LineDY + LineDY, SelectedFillColor);
                        Core.DrawRect(dev, FullX, FullY + SelectedIndex.Value * LineDY, FullX + DX, FullY + SelectedIndex.Value * LineDY + LineDY, SelectedBorderColor);
                    }
                // ColumnsX needs at least as many entries as any row has cells, or indexing
                // throws. Each column runs to the next column's start, and the last one runs to
                // DX. With ColumnsX {0, 100} and DX 250, the widths are 100 and 150.
                for (int j = 0; j < Items[i].Count; j++)
                    //текст
                    Core.TheCore.D3DXFont.DrawText(null, Items[i][j], new System.Drawing.Rectangle(FullX + ColumnsX[j], FullY + LineDY * i, ((j < ColumnsX.Count - 1) ? ColumnsX[j + 1] : DX) - ColumnsX[j], LineDY),
                        0, ((SelectedIndex != null) && (SelectedIndex == i)) ? SelectedTextColor : TextColor);
            }
        }
    }

    /// <summary>
    /// Прогресс-бар.
    /// </summary>
    public class ProgressBar : Element
    {

        /// <summary>
        /// Значение заполнения прогресс-бара. Может лежать от 0 до 1.
        /// </summary>
        public Simulation.Bind<double> Progress;
        /// <summary>
        /// Цвет рамки прогресс-бара.
        /// </summary>
        public Color BorderColor;
        /// <summary>
        /// Цвет незаполненной части прогресс-бара.
        /// </summary>
        public Color BackColor;
        /// <summary>
        /// Цвет заполненной части прогресс-бара.
        /// </summary>
        public Color ForeColor;
        
        /// <summary>
        /// Конструктор. Вызывается из основной программы.
        /// </summary>
        /// <param name="form">В указанной форме будет отображен прогресс-бар.</param>
        /// <param name="x">Координата X левого верхнего угла прогресс-бара.</param>
        /// <param name="y">Координата Y левого верхнего угла прогресс-бара.</param>
        /// <param name="dx">Ширина прогресс-бара.</param>
        /// <param name="dy">Высота прогресс-бара.</param>
        public ProgressBar(Form form, int x, int y, int dx, int dy) : base(x, y, dx, dy)
        {
            form.Children.Add(this);
            this.Parent = form;

            BorderColor = Color.FromArgb(unchecked((int)0xFF0000FF));
            BackColor = Color.FromArgb(unchecked((int)0xFFFFFFFF));
            ForeColor = Color.FromArgb(unchecked((int)0xFF00FF00));
        }

        public override void Render(Device dev)
        {
            //заливка
            Core.FillRect(dev, FullX, FullY, FullX + DX, FullY + DY, BackColor);
            // The filled width is Progress times DX, truncated. With 0.42 and DX 200 that is 84
            // pixels. Values outside 0 to 1 are not clamped, so they spill beyond the frame or
            // give a negative width.
            Core.FillRect(dev, FullX, FullY, FullX + (int)(Progress() * DX), FullY + DY, ForeColor);
            //рамка
            Core.DrawRect(dev, FullX, FullY, FullX + DX, FullY + DY, BorderColor);
        }

        public override Element Update()
        {
            return null;
        }
    }

}
