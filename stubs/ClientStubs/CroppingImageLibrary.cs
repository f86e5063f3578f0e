// Stand-in for CroppingImageLibrary (not served here): a crop control that shows an image and lets
// the user drag a selection rectangle over it.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace CroppingImageLibrary
{
    /// <summary>
    /// The image is scaled to fit the control; a canvas laid exactly over it takes the mouse drag.
    /// </summary>
    public class CropToolControl : UserControl
    {
        private readonly Image _image;
        private readonly Canvas _canvas;
        private readonly Rectangle _selection;
        private Point _start;
        private bool _isDragging;

        public CropToolControl()
        {
            _image = new Image { Stretch = Stretch.Uniform };
            _selection = new Rectangle
            {
                Stroke = Brushes.Red,
                StrokeThickness = 1,
                Fill = new SolidColorBrush(Color.FromArgb(40, 255, 0, 0)),
                Visibility = Visibility.Collapsed
            };
            _canvas = new Canvas { Background = Brushes.Transparent, ClipToBounds = true };
            _canvas.Children.Add(_selection);
            _canvas.MouseLeftButtonDown += Canvas_MouseLeftButtonDown;
            _canvas.MouseMove += Canvas_MouseMove;
            _canvas.MouseLeftButtonUp += Canvas_MouseLeftButtonUp;

            var host = new Grid { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            host.Children.Add(_image);
            host.Children.Add(_canvas);
            Content = host;

            CropService = new CropService(this);
        }

        public CropService CropService { get; private set; }

        public void SetImage(BitmapImage bitmapImage)
        {
            _image.Source = bitmapImage;
            _isDragging = false;
            _selection.Visibility = Visibility.Collapsed;
            _selection.Width = 0;
            _selection.Height = 0;
        }

        /// <summary>
        /// The selection in image pixels, or an all-zero rect when nothing is selected.
        /// </summary>
        internal Rect GetSelectionInPixels()
        {
            var bitmap = _image.Source as BitmapSource;
            if (bitmap == null || _selection.Visibility != Visibility.Visible || _canvas.ActualWidth <= 0 || _canvas.ActualHeight <= 0)
            {
                return new Rect(0, 0, 0, 0);
            }

            var scaleX = bitmap.PixelWidth / _canvas.ActualWidth;
            var scaleY = bitmap.PixelHeight / _canvas.ActualHeight;
            var left = Math.Max(0, Math.Round(Canvas.GetLeft(_selection) * scaleX));
            var top = Math.Max(0, Math.Round(Canvas.GetTop(_selection) * scaleY));
            var right = Math.Min(bitmap.PixelWidth, Math.Round((Canvas.GetLeft(_selection) + _selection.Width) * scaleX));
            var bottom = Math.Min(bitmap.PixelHeight, Math.Round((Canvas.GetTop(_selection) + _selection.Height) * scaleY));
            if (right - left < 1 || bottom - top < 1)
            {
                return new Rect(0, 0, 0, 0);
            }

            return new Rect(left, top, right - left, bottom - top);
        }

        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_image.Source == null)
            {
                return;
            }

            _start = Clamp(e.GetPosition(_canvas));
            _isDragging = true;
            _canvas.CaptureMouse();
            UpdateSelection(_start);
            _selection.Visibility = Visibility.Visible;
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isDragging)
            {
                UpdateSelection(Clamp(e.GetPosition(_canvas)));
            }
        }

        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isDragging)
            {
                UpdateSelection(Clamp(e.GetPosition(_canvas)));
                _isDragging = false;
                _canvas.ReleaseMouseCapture();
            }
        }

        private void UpdateSelection(Point end)
        {
            Canvas.SetLeft(_selection, Math.Min(_start.X, end.X));
            Canvas.SetTop(_selection, Math.Min(_start.Y, end.Y));
            _selection.Width = Math.Abs(end.X - _start.X);
            _selection.Height = Math.Abs(end.Y - _start.Y);
        }

        private Point Clamp(Point point)
        {
            return new Point(
                Math.Max(0, Math.Min(_canvas.ActualWidth, point.X)),
                Math.Max(0, Math.Min(_canvas.ActualHeight, point.Y)));
        }
    }

    public class CropService
    {
        private readonly CropToolControl _cropTool;

        internal CropService(CropToolControl cropTool)
        {
            _cropTool = cropTool;
        }

        public CropArea GetCroppedArea()
        {
            return new CropArea(_cropTool.GetSelectionInPixels());
        }
    }

    public class CropArea
    {
        internal CropArea(Rect croppedRectAbsolute)
        {
            CroppedRectAbsolute = croppedRectAbsolute;
        }

        /// <summary>
        /// X, Y, Width and Height of the selection in image pixels.
        /// </summary>
        public Rect CroppedRectAbsolute { get; private set; }
    }
}
