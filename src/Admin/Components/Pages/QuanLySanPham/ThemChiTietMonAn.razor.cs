/*
 * Renders, through a hand-built render tree, an editor for the ChiTietMonAn rows of one MonAn. It
 * has a form bound to one working item, four Guid selects filled from lists fetched at start-up,
 * optional description, status and image fields, and a table over the parent's DanhSachChiTiet.
 * Adding stamps the working item with a new Guid, the MonAnId and the chosen TheLoai and
 * ThuongHieu objects, appends it to that list, raises OnThemChiTiet and starts a fresh item. Table
 * rows are edited in place one at a time through dangSua, or deleted straight from the same list,
 * and each action is followed by its callback.
 */
using System.Globalization;
using Admin.Service.IService;
using API.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Admin.Components.Pages.QuanLySanPham
{
    public class ThemChiTietMonAn : ComponentBase
    {
        /// <summary>
        /// This is the parent's own list object: ThemChiTiet and XoaChiTiet add to and remove from
        /// it directly, so the parent sees each change even before its callback runs.
        /// </summary>
        [Parameter] public List<ChiTietMonAn> DanhSachChiTiet { get; set; } = new();
        [Parameter] public string MonAnId { get; set; }
        /// <summary>
        /// ThemMonAnTests finds this button by the caption "+ Tạm thêm", so a parent replaces this
        /// default.
        /// </summary>
        [Parameter] public string ButtonText { get; set; } = "Thêm chi tiết";
        /// <summary>
        /// The Show flags default to false, and each one adds its form block only when set.
        /// </summary>
        [Parameter] public bool ShowFileUpload { get; set; }
        [Parameter] public bool ShowDescription { get; set; }
        [Parameter] public bool ShowStatus { get; set; }
        [Parameter] public bool ShowCancelButton { get; set; }
        /// <summary>
        /// Without this flag, rows have only a delete button, so dangSua can never be set.
        /// </summary>
        [Parameter] public bool AllowEditInTable { get; set; }
        /// <summary>
        /// Each callback is raised after the list change has been made; OnSuaChiTiet fires only
        /// when a row leaves edit mode.
        /// </summary>
        [Parameter] public EventCallback<ChiTietMonAn> OnThemChiTiet { get; set; }
        [Parameter] public EventCallback<ChiTietMonAn> OnXoaChiTiet { get; set; }
        [Parameter] public EventCallback<ChiTietMonAn> OnSuaChiTiet { get; set; }

        [Inject] private IApiService apiService { get; set; }
        [Inject] private IUploadService UploadService { get; set; }

        /// <summary>
        /// Working item bound to the form. ThemChiTiet adds this very object and then replaces it,
        /// so later typing never reaches the added row.
        /// </summary>
        private ChiTietMonAn chiTiet = new ChiTietMonAn();
        /// <summary>
        /// Row currently shown with number inputs, or null when there is none. It is matched by
        /// reference, not by value.
        /// </summary>
        private ChiTietMonAn dangSua;
        /// <summary>
        /// These lists stay empty until OnInitializedAsync fills them, so the first render shows
        /// only each select's placeholder.
        /// </summary>
        private List<TheLoai> theLoais = new();
        private List<ThuongHieu> thuongHieus = new();
        private List<NhaCungCap> nhaCungCaps = new();
        private List<DongGoi> dongGois = new();

        /// <summary>
        /// Sequence numbers are fixed per source position so the diff can match nodes across
        /// renders. Each helper call sits in a region because the helpers restart numbering at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-section");
            builder.AddMarkupContent(2, "<h3>📦 Chi tiết món ăn</h3>\r\n");
            builder.OpenElement(3, "p");
            builder.AddContent(4, "Mã món ăn: " + MonAnId);
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "form-group");
            builder.AddMarkupContent(7, "<label>Giá</label>\r\n");
            builder.OpenRegion(8);
            // The setter reads the chiTiet field when the change fires, so it always writes into
            // the current working item.
            RenderSo(builder, chiTiet.Gia, value => chiTiet.Gia = value);
            builder.CloseRegion();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "form-group");
            builder.AddMarkupContent(11, "<label>Số lượng</label>\r\n");
            builder.OpenRegion(12);
            RenderSo(builder, chiTiet.Soluong, value => chiTiet.Soluong = value);
            builder.CloseRegion();
            builder.CloseElement();

            builder.OpenRegion(13);
            // The selects store only Guids. ThemChiTiet later resolves TheLoaiId and ThuongHieuId
            // to objects, while NhaCungCapId and DongGoiId stay as ids.
            RenderChon(builder, "Thể loại", theLoais.Select(x => (x.Id, x.Ten)), chiTiet.TheLoaiId, value => chiTiet.TheLoaiId = value);
            builder.CloseRegion();
            builder.OpenRegion(14);
            RenderChon(builder, "Thương hiệu", thuongHieus.Select(x => (x.Id, x.Ten)), chiTiet.ThuongHieuId, value => chiTiet.ThuongHieuId = value);
            builder.CloseRegion();
            builder.OpenRegion(15);
            RenderChon(builder, "Nhà cung cấp", nhaCungCaps.Select(x => (x.Id, x.Ten)), chiTiet.NhaCungCapId, value => chiTiet.NhaCungCapId = value);
            builder.CloseRegion();
            builder.OpenRegion(16);
            RenderChon(builder, "Đóng gói", dongGois.Select(x => (x.Id, x.Ten)), chiTiet.DongGoiId, value => chiTiet.DongGoiId = value);
            builder.CloseRegion();

            if (ShowDescription)
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "form-group");
                builder.AddMarkupContent(19, "<label>Mô tả</label>\r\n");
                builder.OpenElement(20, "textarea");
                builder.AddAttribute(21, "rows", "2");
                builder.AddAttribute(22, "value", chiTiet.Mota);
                builder.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this, value => chiTiet.Mota = value, chiTiet.Mota));
                // Marks value as set by this handler, as @bind does, so the textarea stays in step
                // with chiTiet.Mota.
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
            }

            if (ShowStatus)
            {
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "form-group");
                builder.OpenElement(26, "label");
                builder.OpenElement(27, "input");
                builder.AddAttribute(28, "type", "checkbox");
                builder.AddAttribute(29, "checked", chiTiet.TrangThai);
                builder.AddAttribute(30, "onchange", EventCallback.Factory.CreateBinder(this, value => chiTiet.TrangThai = value, chiTiet.TrangThai));
                builder.SetUpdatesAttributeName("checked");
                builder.CloseElement();
                builder.AddContent(31, " Đang bán");
                builder.CloseElement();
                builder.CloseElement();
            }

            if (ShowFileUpload)
            {
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "form-group");
                builder.AddMarkupContent(34, "<label>Ảnh</label>\r\n");
                builder.OpenComponent<InputFile>(35);
                builder.AddComponentParameter(36, "accept", "image/*");
                // TaiAnh runs for each chosen file and adds a preview only when the upload returns
                // a path.
                builder.AddComponentParameter(37, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, TaiAnh));
                builder.CloseComponent();
                builder.OpenRegion(38);
                RenderAnhs(builder, chiTiet.Anhs);
                builder.CloseRegion();
                builder.CloseElement();
            }

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "form-actions");
            builder.OpenElement(43, "button");
            builder.AddAttribute(44, "type", "button");
            builder.AddAttribute(45, "class", "btn btn-success");
            builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ThemChiTiet));
            builder.AddContent(47, ButtonText);
            builder.CloseElement();
            if (ShowCancelButton)
            {
                builder.OpenElement(48, "button");
                builder.AddAttribute(49, "type", "button");
                builder.AddAttribute(50, "class", "btn btn-secondary");
                // Cancel drops the working item, its images included; rows already in the table
                // stay.
                builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => chiTiet = new ChiTietMonAn()));
                builder.AddContent(52, "Hủy");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(53, "table");
            builder.AddAttribute(54, "class", "chi-tiet-table");
            builder.AddMarkupContent(55, "<thead><tr><th>Ảnh</th><th>Giá</th><th>Số lượng</th><th>Thể loại</th><th>Thương hiệu</th><th></th></tr></thead>");
            builder.OpenElement(56, "tbody");
            // Rows reuse the same sequence numbers on every pass, as loops in a render tree do.
            foreach (var ct in DanhSachChiTiet)
            {
                builder.OpenElement(57, "tr");
                builder.OpenElement(58, "td");
                builder.OpenRegion(59);
                RenderAnhs(builder, ct.Anhs);
                builder.CloseRegion();
                builder.CloseElement();
                builder.OpenElement(62, "td");
                builder.OpenRegion(63);
                // Only the row that is the dangSua object gets inputs, and those inputs write
                // straight into that list item.
                if (ct == dangSua)
                {
                    RenderSo(builder, ct.Gia, value => ct.Gia = value);
                }
                else
                {
                    // N0 uses the current culture: 50000 shows as "50,000 ₫" under en-US.
                    builder.AddContent(0, ct.Gia.ToString("N0") + " ₫");
                }
                builder.CloseRegion();
                builder.CloseElement();
                builder.OpenElement(64, "td");
                builder.OpenRegion(65);
                if (ct == dangSua)
                {
                    RenderSo(builder, ct.Soluong, value => ct.Soluong = value);
                }
                else
                {
                    builder.AddContent(0, ct.Soluong);
                }
                builder.CloseRegion();
                builder.CloseElement();
                builder.OpenElement(66, "td");
                // Blank for rows without a TheLoai, which is what ThemChiTiet leaves when no
                // loaded TheLoai matches the chosen id.
                builder.AddContent(67, ct.TheLoai?.Ten);
                builder.CloseElement();
                builder.OpenElement(68, "td");
                builder.AddContent(69, ct.ThuongHieu?.Ten);
                builder.CloseElement();
                builder.OpenElement(70, "td");
                if (AllowEditInTable)
                {
                    builder.OpenElement(71, "button");
                    builder.AddAttribute(72, "type", "button");
                    builder.AddAttribute(73, "class", "btn btn-edit");
                    builder.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SuaChiTiet(ct)));
                    // One button toggles: "Sửa" enters edit mode for this row, and "Lưu" ends it
                    // through SuaChiTiet.
                    builder.AddContent(75, ct == dangSua ? "Lưu" : "Sửa");
                    builder.CloseElement();
                }
                builder.OpenElement(76, "button");
                builder.AddAttribute(77, "type", "button");
                builder.AddAttribute(78, "class", "btn btn-danger");
                // foreach gives each pass its own ct, so every delete lambda targets its own row.
                builder.AddAttribute(79, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => XoaChiTiet(ct)));
                builder.AddContent(80, "Xóa");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Static so other components can reuse it. It emits bare img elements numbered from 0, so
        /// callers wrap it in a region.
        /// </summary>
        public static void RenderAnhs(RenderTreeBuilder builder, List<Anh> anhs)
        {
            foreach (var anh in anhs)
            {
                builder.OpenElement(0, "img");
                builder.AddAttribute(1, "class", "anh-xem-truoc");
                builder.AddAttribute(2, "src", anh.DuongDan);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Invariant culture is used both ways, so a value of 45000.5 renders and parses as
        /// "45000.5" whatever the server culture; this is the form a number input expects.
        /// </summary>
        private void RenderSo<T>(RenderTreeBuilder builder, T giaTri, Action<T> capNhat)
        {
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", "number");
            builder.AddAttribute(2, "value", BindConverter.FormatValue(giaTri, CultureInfo.InvariantCulture));
            builder.AddAttribute(3, "onchange", EventCallback.Factory.CreateBinder(this, capNhat, giaTri, CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
        }

        /// <summary>
        /// The first option carries Guid.Empty, so an untouched select keeps the default Guid. The
        /// label is lower-cased into that option, so "Thể loại" gives "-- Chọn thể loại --".
        /// </summary>
        private void RenderChon(RenderTreeBuilder builder, string nhan, IEnumerable<(Guid Id, string Ten)> luaChon, Guid giaTri, Action<Guid> capNhat)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.OpenElement(2, "label");
            builder.AddContent(3, nhan);
            builder.CloseElement();
            builder.OpenElement(4, "select");
            builder.AddAttribute(5, "value", BindConverter.FormatValue(giaTri));
            builder.AddAttribute(6, "onchange", EventCallback.Factory.CreateBinder(this, capNhat, giaTri));
            builder.SetUpdatesAttributeName("value");
            builder.OpenElement(7, "option");
            builder.AddAttribute(8, "value", Guid.Empty.ToString());
            builder.AddContent(9, "-- Chọn " + nhan.ToLower() + " --");
            builder.CloseElement();
            foreach (var (id, ten) in luaChon)
            {
                builder.OpenElement(10, "option");
                builder.AddAttribute(11, "value", id.ToString());
                builder.AddContent(12, ten);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The four GETs run one after another; Blazor renders again once this task finishes, which
        /// fills the selects.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            theLoais = await apiService.GetAsync<List<TheLoai>>("TheLoai");
            thuongHieus = await apiService.GetAsync<List<ThuongHieu>>("ThuongHieu");
            nhaCungCaps = await apiService.GetAsync<List<NhaCungCap>>("NhaCungCap");
            dongGois = await apiService.GetAsync<List<DongGoi>>("DongGoi");
        }

        /// <summary>
        /// Images go on the working item, so they end up on whichever row is added next.
        /// </summary>
        private async Task TaiAnh(InputFileChangeEventArgs e)
        {
            var duongDan = await UploadService.UploadAsync(e.File);
            if (duongDan != null)
            {
                chiTiet.Anhs.Add(new Anh { DuongDan = duongDan });
            }
        }

        /// <summary>
        /// Order matters: the item is completed before it enters the list and the callback, and the
        /// fresh working item comes last, so the callback gets the filled object.
        /// </summary>
        private async Task ThemChiTiet()
        {
            chiTiet.Id = Guid.NewGuid();
            chiTiet.MonAnId = MonAnId;
            // FirstOrDefault yields null when no loaded TheLoai has this id, as with Guid.Empty
            // from the placeholder.
            chiTiet.TheLoai = theLoais.FirstOrDefault(x => x.Id == chiTiet.TheLoaiId);
            chiTiet.ThuongHieu = thuongHieus.FirstOrDefault(x => x.Id == chiTiet.ThuongHieuId);
            DanhSachChiTiet.Add(chiTiet);
            await OnThemChiTiet.InvokeAsync(chiTiet);
            chiTiet = new ChiTietMonAn();
        }

        /// <summary>
        /// A click on a different row just moves edit mode there, without raising OnSuaChiTiet for
        /// the row it leaves; a second click on the same row saves.
        /// </summary>
        private async Task SuaChiTiet(ChiTietMonAn ct)
        {
            if (ct != dangSua)
            {
                dangSua = ct;
                return;
            }
            dangSua = null;
            await OnSuaChiTiet.InvokeAsync(ct);
        }

        private async Task XoaChiTiet(ChiTietMonAn ct)
        {
            // The row is removed before the callback, so the parent's list already lacks it when
            // OnXoaChiTiet runs.
            DanhSachChiTiet.Remove(ct);
            await OnXoaChiTiet.InvokeAsync(ct);
        }
    }
}
