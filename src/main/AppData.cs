/*
 * Collects drawing and session helpers for the partial AppData class: removing menu sub-forms from
 * the form stack, drawing sprite animation frames, highlighted command rows and numbers built from
 * digit sprite frames, building and sending a registration request, and resetting save data for a
 * new game. Most drawing methods read sprite sets from the shared resCom_ resource object. The
 * number drawers use the first sprite of a set as the cell size for every character. The
 * DrawCommand overloads write their result into the shared drawCommand_tmp buffer rather than a
 * new array. Overloads with fewer parameters fill in defaults (empty header and footer, zero
 * padding, anchor 1) and forward to the full version.
 */
namespace main {

    using System;
    using java.lang;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using bririlin.unity.form;
    using bririlin.unity.io;
    using bririlin.common.cfg;
    using form;


    public partial class AppData {

        /// <summary>
        /// Pops every sub-form whose IsMenu reports true, leaves all other forms in place, and
        /// always returns true. Only forms whose id is 8 are cast to SubForm, so forms with any
        /// other id are never cast.
        /// </summary>
        public bool RemoveAllMenuForms() {
            FormManager formManager = FormManager.GetInstance();
            int len = formManager.GetFormsNum();
            // The loop runs from the last index down to 0, so a form removed by Pop cannot shift
            // the indices still to be visited.
            for (int i = len - 1; i >= 0; i--) {
                FormBase form = formManager.GetForm(i);
                if (form.GetId() != 8) {
                    continue;
                }
                SubForm subForm = (SubForm) form;
                if (subForm.IsMenu()) {
                    formManager.Pop(subForm);
                }
            }
            return true;
        }

        /// <summary>
        /// Passing -1 for both limits keeps each sprite at its own width and height.
        /// </summary>
        public int DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs, int frame, int w1000, int h1000) {
            return DrawSeb(g, x, y, seb, imgs, frame, w1000, h1000, -1, -1);
        }

        /// <summary>
        /// Draws every sprite of one animation frame at (x, y) plus that sprite's offset, scaled by
        /// w1000 and h1000 in thousandths. Returns the largest right edge reached, or x itself if
        /// nothing is drawn. A maxWidth or maxHeight other than -1 replaces that dimension for
        /// every sprite in the frame. For example, a sprite 40 wide with offset 5, drawn at x 100
        /// with w1000 500, is 20 wide and gives a right edge of 125.
        /// </summary>
        public int DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs, int frame, int w1000, int h1000, int maxWidth, int maxHeight) {
            int rtn = x;
            w1000 = Clamp(w1000, 0, 1000);
            h1000 = Clamp(h1000, 0, 1000);
            // A scale of zero in either direction would draw nothing visible, so the method
            // returns x at once.
            if (w1000 <= 0 || h1000 <= 0) {
                return rtn;
            }
            // Each sprite row is read by position: 1 indexes imgs, 2 and 3 are passed on to
            // DrawImage, 4 and 5 are the natural width and height, and 6 and 7 are the x and y
            // offsets.
            int[][] sprites = seb.GetSprites(frame);
            foreach (int[] sprite in sprites) {
                int width = maxWidth;
                int height = maxHeight;
                if (width == -1) {
                    width = sprite[4];
                }
                if (height == -1) {
                    height = sprite[5];
                }
                Image image = imgs[sprite[1]];
                g.DrawImage(image, (float)(x + sprite[6]), (float)(y + sprite[7]), sprite[2], sprite[3], width * w1000 / 1000, height * h1000 / 1000);
                // The right edge uses the same scaled width that was passed to DrawImage, so
                // callers can place the next item directly after it.
                int right = x + sprite[6] + width * w1000 / 1000;
                if (rtn < right) {
                    rtn = right;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Draws str at an anchored position. When active is set, a filled highlight goes behind
        /// the text. When cursor is set and form is the top form, an animated cursor sprite goes to
        /// its right. Returns the shared drawCommand_tmp array as x, y, width and height, so a
        /// caller that keeps the rectangle must copy it before the next DrawCommand call overwrites
        /// it.
        /// </summary>
        public int[] DrawCommand(Graphics g, string str, float x, float y, int anchor, bool active, int margin, bool cursor,
                                FormBase form, int frame) {
            Font font = g.GetFont(null);
            //The "margin:int" parameter is integer, but the "before" rendering resulted in fractions.
            float strWidth = font.StringWidthF(str);
            int strHeight = font.GetHeight();
            float[] startPos = Graphics.GetAnchorPositionF(x, y, strWidth, strHeight, anchor);
            int backColor = g.GetColor();
            if (active) {
                g.SetColor(Graphics.GetColorOfRGB(RESCOM_SEB_AREA_INFO_FRAME, RESCOM_SEB_INVEST_BOTTOM_FRAME, RESCOM_SEB_TRESURE_BOX));
                // The highlight reaches margin plus 4 pixels past each side of the text and 2
                // pixels above and below it; with margin 3 and a text width of 50 it is 64 wide.
                g.FillRect(startPos[0] - margin - 4, startPos[1] - 1 - 1, strWidth + (margin * 2) + 8, strHeight + 2 + 2);
            }
            // Restores the colour that was set on entry, so the text is drawn in the caller's
            // colour and not in the highlight colour.
            g.SetColor(backColor);
            g.DrawString(str, startPos[0], startPos[1]);
            if (cursor && IsTopForm(form)) {
                // Taking frame modulo the cursor set's frame count loops the cursor animation
                // however large the frame counter grows.
                resCom_.DrawSeb(g, startPos[0] + strWidth + margin + 7, startPos[1] + 6, 7,
                        frame % resCom_.seb[7].GetMaxFrame());
            }
            // The returned rectangle is tighter than the painted highlight: margin on each side, 1
            // pixel above, width strWidth plus twice margin, all truncated to int.
            drawCommand_tmp[0] = (int)(startPos[0] - margin);
            drawCommand_tmp[1] = (int)(startPos[1] - 1);
            drawCommand_tmp[2] = (int)strWidth + (margin * 2);
            drawCommand_tmp[3] = strHeight + 2;

            return drawCommand_tmp;
        }

        /// <summary>
        /// Works like the other overload, except that the highlight and the returned rectangle have
        /// the fixed width w centred on x, whatever the width of the text. Here anchor positions
        /// only the text, and the highlight reaches just 1 pixel above and below it. The cursor
        /// sits 7 pixels past the right edge of that fixed box, so commands drawn with equal w and
        /// x get cursors in one column.
        /// </summary>
        public int[] DrawCommand(Graphics g, string str, float x, float y, float w, int anchor, bool active, bool cursor,
                            FormBase form, int frame) {
            Font font = g.GetFont(null);
            int strHeight = font.GetHeight();
            float strWidth = font.StringWidthF(str);
            float[] startPos = Graphics.GetAnchorPositionF(x, y, strWidth, strHeight, anchor);
            int backColor = g.GetColor();
            if (active) {
                g.SetColor(Graphics.GetColorOfRGB(RESCOM_SEB_AREA_INFO_FRAME, RESCOM_SEB_INVEST_BOTTOM_FRAME, RESCOM_SEB_TRESURE_BOX));
                g.FillRect(x - w / 2, startPos[1] - 1, w, strHeight + 2);
            }
            g.SetColor(backColor);
            g.DrawString(str, startPos[0], startPos[1]);
            if (cursor && IsTopForm(form)) {
                resCom_.DrawSeb(g, x + w / 2 + 7, startPos[1] + 6, 7,
                        frame % resCom_.seb[7].GetMaxFrame());
            }
            drawCommand_tmp[0] = (int)(x - w / 2);
            drawCommand_tmp[1] = (int)(startPos[1] - 1);
            drawCommand_tmp[2] = (int)w;
            drawCommand_tmp[3] = strHeight + 2;

            return drawCommand_tmp;
        }

        /// <summary>
        /// 登録
        /// </summary>
        public byte[] CgiRegist(string cm, string r) {
            // When Config.REGIST_ENABLE is false, no HTTP request is made. The method returns the
            // bytes of "1", a newline and APPLI_VERSION.
            if (!Config.REGIST_ENABLE) {
                return StringEx.GetBytes("1\n" + APPLI_VERSION);
            }
            string url = CgiRegistURL(cm, r);
            byte[] b = Http.Connect(url, null, true);
            // The server reply is turned into a string, a newline and APPLI_VERSION are appended,
            // and the result is turned back into bytes, so callers get the same two-line layout
            // from both branches.
            return StringEx.GetBytes(JString.New(b) + "\n" + APPLI_VERSION);
        }

        /// <summary>
        /// Builds the registration URL from Config.URL_REGIST, the ver parameter and the optional
        /// cm and r parameters; a null cm or r leaves that parameter out entirely. For example, cm
        /// "abc" with r null gives URL_REGIST followed by "&amp;ver=", the version and
        /// "&amp;cm=abc".
        /// </summary>
        public string CgiRegistURL(string cm, string r) {
            cm = MakeQuery("&cm=", cm);
            r = MakeQuery("&r=", r);
            return Config.URL_REGIST + "&ver=" + APPLI_VERSION + cm + r;
        }

        /// <summary>
        /// Returns the prefix joined to param, or an empty string when param is null. An empty but
        /// non-null param still yields the bare prefix, such as "&amp;cm=".
        /// </summary>
        public static string MakeQuery(string query, string param) {
            if (param == null) {
                return string.Empty;
            }
            return query + param;
        }

        /// <summary>
        /// Prefers the error text reported by Http and falls back to a fixed message only when Http
        /// reports none.
        /// </summary>
        public string GetHttpErrorText() {
            string str = "通信を許可し電波状況\nを確認して下さい";
            if (Http.GetErrorText() != null) {
                str = Http.GetErrorText();
            }
            return str;
        }

        public void DrawNumImage(Graphics g, int seb, long value, int x, int y) {
            DrawNumImage(g, seb, string.Empty, value, string.Empty, x, y, 0, 1);
        }

        public void DrawNumImage(Graphics g, int seb, long value, int x, int y, int anchor) {
            DrawNumImage(g, seb, string.Empty, value, string.Empty, x, y, 0, anchor);
        }

        public void DrawNumImage(Graphics g, int seb, long value, int x, int y, int padding,
                int anchor) {
            DrawNumImage(g, seb, string.Empty, value, string.Empty, x, y, padding, anchor);
        }

        public void DrawNumImage(Graphics g, int seb, string header, long value, string footer, int x, int y) {
            DrawNumImage(g, seb, header, value, footer, x, y, 0, 1);
        }

        public void DrawNumImage(Graphics g, int seb, string header, long value, string footer, int x, int y,
                                int padding) {
            DrawNumImage(g, seb, header, value, footer, x, y, padding, 1);
        }

        /// <summary>
        /// Draws value as a row of digit frames from the given sprite set, with header characters
        /// before it and footer characters after it. Every cell is the width of the set's first
        /// sprite plus padding. The anchor bits move the start point: bit 2 centres the row on x,
        /// bit 4 ends it at x, bit 32 centres it vertically on y, and bit 64 puts its bottom at y.
        /// A negative value is drawn as its absolute value, and one extra cell is counted in the
        /// width.
        /// </summary>
        public void DrawNumImage(Graphics g, int seb, string header, long value, string footer, int x, int y,
                                int padding, int anchor) {
            int[] sprite = resCom_.seb[seb].GetSprite(0, 0);
            int spriteWidth = sprite[4];
            int spriteHeight = sprite[5];
            bool minus = value < 0;
            if (value < 0) {
                value = -value;
            }

            // Counts digits by dividing a copy by 10 until one digit remains, leaving numKeta as
            // the place value of the leading digit. For 305 the loop runs twice, giving keta 3 and
            // numKeta 100; a value of 0 keeps keta at 1 and draws a single 0.
            long keta = 1;
            long numKeta = 1;
            for (long workVal = value; workVal / 10 > 0; ) {
                workVal /= 10;
                numKeta *= 10;
                keta++;
            }

            long len = keta + StringEx.Length(header) + StringEx.Length(footer);
            if (minus) {
                len++;
            }
            // The total width is cells times cell pitch, minus the padding after the last cell.
            // Three cells of width 10 with padding 2 give 34, so centring moves x left by 17.
            len = len * (spriteWidth + padding) - padding;
            if ((anchor & 2) != 0) {
                x -= (int)(len / 2);
            }
            else if ((anchor & 4) != 0) {
                x -= (int)len;
            }

            if ((anchor & 32) != 0) {
                y -= spriteHeight / 2;
            }
            else if ((anchor & 64) != 0) {
                y -= spriteHeight;
            }
            // Each header character selects the frame equal to its character code minus 48, which
            // maps '0' to '9' onto frames 0 to 9. A space draws nothing but still takes up a cell.
            for (int i = 0; i < StringEx.Length(header); i++) {
                char c = StringEx.CharAt(header, i);
                if (c != ' ') {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 48);
                }
                x += spriteWidth + padding;
            }
            // Each pass draws the leading digit by dividing by numKeta, drops that digit with the
            // remainder, and moves numKeta down one place; 305 draws 3, then 0, then 5.
            for (long workVal = value; keta-- > 0;) {
                resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, (int)(workVal / numKeta));
                workVal %= numKeta;
                numKeta /= 10;
                x += spriteWidth + padding;
            }
            for (int i = 0; i < StringEx.Length(footer); i++) {
                char c = StringEx.CharAt(footer, i);
                if (c != ' ') {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 48);
                }
                x += spriteWidth + padding;
            }
        }

        public void DrawNumImageTight(Graphics g, int seb, long value, int x, int y) {
            DrawNumImageTight(g, seb, string.Empty, value, string.Empty, x, y, 0, 1);
        }

        public void DrawNumImageTight(Graphics g, int seb, long value, int x, int y, int anchor) {
            DrawNumImageTight(g, seb, string.Empty, value, string.Empty, x, y, 0, anchor);
        }

        public void DrawNumImageTight(Graphics g, int seb, long value, int x, int y, int padding,
                int anchor) {
            DrawNumImageTight(g, seb, string.Empty, value, string.Empty, x, y, padding, anchor);
        }

        public void DrawNumImageTight(Graphics g, int seb, string header, long value, string footer, int x, int y) {
            DrawNumImageTight(g, seb, header, value, footer, x, y, 0, 1);
        }

        public void DrawNumImageTight(Graphics g, int seb, string header, long value, string footer, int x, int y,
                                    int padding) {
            DrawNumImageTight(g, seb, header, value, footer, x, y, padding, 1);
        }

        /// <summary>
        /// Uses the same layout and anchor rules as DrawNumImage, except that each cell is one
        /// pixel narrower than the sprite. Neighbouring characters therefore overlap by a pixel,
        /// and the row is one pixel shorter per cell.
        /// </summary>
        public void DrawNumImageTight(Graphics g, int seb, string header, long value, string footer, int x, int y,
                                    int padding, int anchor) {
            int[] sprite = resCom_.seb[seb].GetSprite(0, 0);
            int spriteWidth = sprite[4];
            int spriteHeight = sprite[5];
            // The reduced width feeds both the anchor width and every advance, so the centring
            // stays consistent with what is actually drawn.
            spriteWidth--;
            bool minus = value < 0;
            if (value < 0) {
                value = -value;
            }

            long keta = 1;
            long numKeta = 1;
            for (long workVal = value; workVal / 10 > 0;) {
                workVal /= 10;
                numKeta *= 10;
                keta++;
            }

            long len = keta + StringEx.Length(header) + StringEx.Length(footer);
            if (minus) {
                len++;
            }
            len = len * (spriteWidth + padding) - padding;
            if ((anchor & 2) != 0) {
                x -= (int)(len / 2);
            }
            else if ((anchor & 4) != 0) {
                x -= (int)len;
            }

            if ((anchor & 32) != 0) {
                y -= spriteHeight / 2;
            }
            else if ((anchor & 64) != 0) {
                y -= spriteHeight;
            }
            for (int i = 0; i < StringEx.Length(header); i++) {
                char c = StringEx.CharAt(header, i);
                if (c != ' ') {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 48);
                }
                x += spriteWidth + padding;
            }
            for (long workVal = value; keta-- > 0;) {
                resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, (int)(workVal / numKeta));
                workVal %= numKeta;
                numKeta /= 10;
                x += spriteWidth + padding;
            }
            for (int i = 0; i < StringEx.Length(footer); i++) {
                char c = StringEx.CharAt(footer, i);
                if (c != ' ') {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 48);
                }
                x += spriteWidth + padding;
            }
        }

        public void DrawNumMoneyImage(Graphics g, int seb, long value, int x, int y) {
            DrawNumMoneyImage(g, seb, string.Empty, value, string.Empty, x, y, 0, 1);
        }

        public void DrawNumMoneyImage(Graphics g, int seb, long value, int x, int y, int padding) {
            DrawNumMoneyImage(g, seb, string.Empty, value, string.Empty, x, y, padding, 1);
        }

        public void DrawNumMoneyImage(Graphics g, int seb, long value, int x, int y, int padding,
                                    int anchor) {
            DrawNumMoneyImage(g, seb, string.Empty, value, string.Empty, x, y, padding, anchor);
        }

        public void DrawNumMoneyImage(Graphics g, int seb, string header, long value, string footer, int x, int y) {
            DrawNumMoneyImage(g, seb, header, value, footer, x, y, 0, 1);
        }

        public void DrawNumMoneyImage(Graphics g, int seb, string header, long value, string footer, int x, int y,
                                    int padding) {
            DrawNumMoneyImage(g, seb, header, value, footer, x, y, padding, 1);
        }

        /// <summary>
        /// Uses the same layout and anchor rules as DrawNumImage, and also draws a minus cell
        /// between the header and the digits when value is negative.
        /// </summary>
        public void DrawNumMoneyImage(Graphics g, int seb, string header, long value, string footer, int x, int y,
                                    int padding, int anchor) {
            int[] sprite = resCom_.seb[seb].GetSprite(0, 0);
            int spriteWidth = sprite[4];
            int spriteHeight = sprite[5];
            bool minus = value < 0;
            if (value < 0) {
                value = -value;
            }

            long keta = 1;
            long numKeta = 1;
            for (long workVal = value; workVal / 10 > 0;) {
                workVal /= 10;
                numKeta *= 10;
                keta++;
            }

            long len = keta + StringEx.Length(header) + StringEx.Length(footer);
            if (minus) {
                len++;
            }
            len = len * (spriteWidth + padding) - padding;
            if ((anchor & 2) != 0) {
                x -= (int)(len / 2);
            }
            else if ((anchor & 4) != 0) {
                x -= (int)len;
            }

            if ((anchor & 32) != 0) {
                y -= spriteHeight / 2;
            }
            else if ((anchor & 64) != 0) {
                y -= spriteHeight;
            }
            for (int i = 0; i < StringEx.Length(header); i++) {
                char c = StringEx.CharAt(header, i);
                if (c != ' ') {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 48);
                }
                x += spriteWidth + padding;
            }
            if (minus) {
                // The minus uses frame 45 only when the sprite set has more than 45 frames.
                // Otherwise the text "-" is drawn twice: first one pixel right and down in the
                // constant colour, then in black at the cell position, which gives a shadowed
                // sign.
                if (45 < resCom_.seb[seb].GetMaxFrame()) {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, 45);
                }
                else {
                    g.SetColor(Graphics.GetColorOfRGB(RESCOM_SEB_AREA_INFO_FRAME, RESCOM_SEB_AREA_INFO_FRAME, RESCOM_SEB_AREA_INFO_FRAME));
                    g.DrawString("-", x + 1, y + 1, 17);
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                    g.DrawString("-", x, y, 17);
                }
                x += spriteWidth + padding;
            }
            for (long workVal = value; keta-- > 0;) {
                resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, (int)(workVal / numKeta));
                workVal %= numKeta;
                numKeta /= 10;
                x += spriteWidth + padding;
            }
            for (int i = 0; i < StringEx.Length(footer); i++) {
                char c = StringEx.CharAt(footer, i);
                if (c != ' ') {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 48);
                }
                x += spriteWidth + padding;
            }
        }

        /// <summary>
        /// Draws a value with a comma frame between each group of three digits, plus optional
        /// header and footer frames taken from other sprite sets. Passing int.MaxValue as
        /// header_seb or footer_seb leaves that part out. Frame 10 of the digit set is the comma,
        /// and its own width is used for it. Only the horizontal anchor bits 2 (centre) and 4
        /// (right) are applied; y is used as given.
        /// </summary>
        public static void drawNumCommaImage(Graphics g, ResourceManager res, int seb, int header_seb, long value,
                                int footer_seb, int x, int y, int padding, int anchor) {
            int comma_w = res.seb[seb].GetSprite(10, 0)[4];
            int sprite_w = res.seb[seb].GetSprite(0, 0)[4];
            int keta = 1;
            long numKeta = 1;
            for (long workVal = value; workVal / 10 > 0;) {
                workVal /= 10;
                numKeta *= 10;
                keta++;
            }
            int len = 0;
            if (header_seb != int.MaxValue) {
                len++;
            }
            if (footer_seb != int.MaxValue) {
                len++;
            }
            len += keta;

            len = len * (sprite_w + padding) - padding;
            // Adds one comma width per full group of three digits after the leading ones: 7 digits
            // add (7 - 1) / 3 = 2 comma widths.
            len += comma_w * ((keta - 1) / 3);
            if (BitUtil.Check(anchor, 2)) {
                x -= len / 2;
            }
            else if (BitUtil.Check(anchor, 4)) {
                x -= len;
            }

            // The header frame advances x by the digit cell width, not by the header sprite's own
            // width.
            if (header_seb != int.MaxValue) {
                res.seb[header_seb].DrawFrame(g, x, y, res.img, 0);
                x += sprite_w + padding;
            }

            for (long workVal = value; keta > 0; keta--) {
                res.seb[seb].DrawFrame(g, x, y, res.img, (int)(workVal / numKeta));
                workVal %= numKeta;
                numKeta /= 10;
                x += sprite_w + padding;

                // keta still counts the digit just drawn, so keta - 1 digits remain; the test is
                // true when that remainder is a positive multiple of 3. For 1234567, commas follow
                // the 1 (6 digits left) and the 4 (3 left), giving 1,234,567.
                if (keta - (keta - 1) / 3 * 3 - 1 == 0 && keta > 1) {
                    res.seb[seb].DrawFrame(g, x, y, res.img, 10);
                    x += comma_w + padding;
                }
            }
            if (footer_seb != int.MaxValue) {
                res.seb[footer_seb].DrawFrame(g, x, y, res.img, 0);
                x += sprite_w + padding;
            }
        }

        /// <summary>
        /// Lays out a value with commas, header and footer frames under the same width, anchor and
        /// int.MaxValue rules as drawNumCommaImage.
        /// </summary>
        public static void DrawNumMoneyCommaImage(Graphics g, ResourceManager res, int seb, int header_seb, long value,
                                int footer_seb, int x, int y, int padding, int anchor) {
            int comma_w = res.seb[seb].GetSprite(10, 0)[4];
            int sprite_w = res.seb[seb].GetSprite(0, 0)[4];
            int keta = 1;
            long numKeta = 1;
            for (long workVal = value; workVal / 10 > 0;) {
                workVal /= 10;
                numKeta *= 10;
                keta++;
            }
            int len = 0;
            if (header_seb != int.MaxValue) {
                len++;
            }
            if (footer_seb != int.MaxValue) {
                len++;
            }
            len += keta;

            len = len * (sprite_w + padding) - padding;
            // For 1000, keta is 4, so one comma width is added to the row width and the comma is
            // drawn right after the leading 1.
            len += comma_w * ((keta - 1) / 3);
            if (BitUtil.Check(anchor, 2)) {
                x -= len / 2;
            }
            else if (BitUtil.Check(anchor, 4)) {
                x -= len;
            }

            if (header_seb != int.MaxValue) {
                res.seb[header_seb].DrawFrame(g, x, y, res.img, 0);
                x += sprite_w + padding;
            }

            for (long workVal = value; keta > 0; keta--) {
                res.seb[seb].DrawFrame(g, x, y, res.img, (int)(workVal / numKeta));
                workVal %= numKeta;
                numKeta /= 10;
                x += sprite_w + padding;

                if (keta - (keta - 1) / 3 * 3 - 1 == 0 && keta > 1) {
                    res.seb[seb].DrawFrame(g, x, y, res.img, 10);
                    x += comma_w + padding;
                }
            }
            if (footer_seb != int.MaxValue) {
                res.seb[footer_seb].DrawFrame(g, x, y, res.img, 0);
                x += sprite_w + padding;
            }
        }

        /// <summary>
        /// Draws frame fukidashi_id of sprite set 20 from the shared resources at x, y.
        /// </summary>
        public void DrawFukidashi(Graphics g, int x, int y, int fukidashi_id) {
            resCom_.DrawSeb(g, (float)x, (float)y, 20, fukidashi_id);
        }

        /// <summary>
        /// Passes strOrg through Language.LT, trims surrounding whitespace, and draws the result in
        /// a Balloon at x, y with a fixed colour value.
        /// </summary>
        public void DrawFukidashi(Graphics g, int x, int y, string strOrg) {
            string str = Language.LT(strOrg, string.Empty).Trim();
            Balloon balloon = new Balloon(str, -15972869);
            balloon.Draw(g, x, y);
        }

        public static void LifeImgSubLife() {
        }

        public static void AddLifeImage(string folder, ResourceManager res) {
        }

        public static void AllUnuseImage() {
        }

        /// <summary>
        /// Starts play in save slot slot. It records the slot in both currentSaveSlot_ and the
        /// system save's ints[10], replaces save_ with a fresh Property built from the default
        /// arrays, and sets the starting day and time. When newGame is true, LoadInheritData runs
        /// afterwards, against the freshly reset save_.
        /// </summary>
        public void NewGame(int slot, bool newGame) {
            currentSaveSlot_ = slot;
            sysSave_.ints[10] = slot;

            save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);

            //初期日時を設定
            int init_day = 9;
            // With init_day 9, ints[2] becomes 9 / 6 = 1. ints[3] becomes (9 % 6) * 24 / 6 * 60 *
            // 60 - 1800, that is 12 * 3600 - 1800 = 41400. Integer division applies left to right,
            // so reordering the factors can change the result.
            save_.ints[2] = init_day / 6;
            save_.ints[3] = (init_day % 6) * 24 / 6 * 60 * 60 - 1800;

            if (newGame) {
                LoadInheritData();
            }
        }

        public void SaveGame() {
            SaveGame(false);
        }

    }

}
