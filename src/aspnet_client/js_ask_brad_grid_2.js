<!DOCTYPE html>
<html><head><meta charset="utf-8"><title>Message</title>
<style>body{font-family:sans-serif;margin:1em}th{text-align:left;vertical-align:top;padding-right:1em}iframe{width:100%;height:70vh;border:1px solid #ccc}</style>
</head><body>
<table id="head"></table><ul id="atts"></ul><div id="body"></div>
<script type="text/plain" id="data">
"TextfieldSub</a\u003e"
"TextfieldLDt</a\u003e"
"TextfieldGmt</a\u003e"
"TextfieldUtc</a\u003e"
"from":[]
"to":[],"addressee"
"cc":[]
<div><ATTACHS><BODYLHS></BODYLHS>
<BODYRHS></BODYRHS>
</script>
<script>
var d = document.getElementById('data').textContent;
function plain(s) { var t = document.createElement('textarea'); t.innerHTML = s; return t.value; }
function field(re) { var m = d.match(re); return m ? m[1] : ''; }
function people(re) {
  var s = field(re), r = /"addr":"([^"]*)","name":"([^"]*)"/g, m, out = [];
  while ((m = r.exec(s))) out.push(m[2] ? plain(m[2]) + ' <' + plain(m[1]) + '>' : plain(m[1]));
  return out.join('; ');
}
function row(name, value) {
  if (!value) return;
  var tr = document.getElementById('head').insertRow(), th = document.createElement('th');
  th.textContent = name; tr.appendChild(th); tr.insertCell().textContent = value;
}
function decode(s) { return s.split('>>NL>').join('>').split('<NL><*<').join('<'); }
row('Subject', plain(field(/"TextfieldSub:([\s\S]*?)<\/a\\u003e"/)));
row('Date', field(/"TextfieldLDt:([\s\S]*?)<\/a\\u003e"/));
row('From', people(/"from": \[([\s\S]*?)\]/));
row('To', people(/"to": \[([\s\S]*?)\]/));
row('CC', people(/"cc": \[([\s\S]*?)\]/));
var a = /<div id="raserAttach">#([\s\S]*?)<\/div>/g, m;
while ((m = a.exec(d))) {
  var f = m[1].match(/"[^"]*"/g), path = plain(f[f.length - 1].replace(/"/g, '')), li = document.createElement('li'), link = document.createElement('a');
  link.href = 'attachments/' + encodeURIComponent(path.substring(path.lastIndexOf('/') + 1));
  link.textContent = plain(f[f.length - 2].replace(/"/g, ''));
  li.appendChild(link); document.getElementById('atts').appendChild(li);
}
var html = d.match(/<BODYRHS>#([\s\S]*)<\/BODYRHS>/), text = d.match(/<ATTACHS>#([\s\S]*?)<BODYLHS>/), body = document.getElementById('body');
if (html) { var frame = document.createElement('iframe'); frame.setAttribute('sandbox', ''); frame.srcdoc = decode(html[1]); body.appendChild(frame); }
else if (text) { var pre = document.createElement('pre'); pre.textContent = decode(text[1]); body.appendChild(pre); }
</script>
</body></html>
